namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Closed box made of two I-sections welded flange tip to flange tip.
	/// </summary>
	public class CrossSectionBox2I : CrossSection
	{
	}
}
