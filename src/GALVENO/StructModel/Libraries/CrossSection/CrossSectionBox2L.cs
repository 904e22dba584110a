namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Closed box made of two angles welded toe to toe.
	/// </summary>
	public class CrossSectionBox2L : CrossSection
	{
	}
}
