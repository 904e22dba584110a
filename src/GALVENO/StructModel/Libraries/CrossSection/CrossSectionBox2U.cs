namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Closed box made of two channels welded flange tip to flange tip.
	/// </summary>
	public class CrossSectionBox2U : CrossSection
	{
	}
}
