namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Two channels with their flanges facing each other.
	/// </summary>
	public class CrossSection2Uo : PairCrossSection
	{
	}
}
