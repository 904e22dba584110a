namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Two angles back to back, legs forming a T.
	/// </summary>
	public class CrossSection2Lt : PairCrossSection
	{
	}
}
