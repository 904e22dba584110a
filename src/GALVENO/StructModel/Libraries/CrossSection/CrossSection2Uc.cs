namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Two channels back to back (webs facing each other).
	/// </summary>
	public class CrossSection2Uc : PairCrossSection
	{
	}
}
