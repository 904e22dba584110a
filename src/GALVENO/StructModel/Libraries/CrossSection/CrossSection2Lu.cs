namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Two angles with their vertical legs turned towards each other.
	/// </summary>
	public class CrossSection2Lu : PairCrossSection
	{
	}
}
