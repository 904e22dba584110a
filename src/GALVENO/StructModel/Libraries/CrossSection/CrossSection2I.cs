namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Two I-sections side by side.
	/// </summary>
	public class CrossSection2I : PairCrossSection
	{
	}
}
