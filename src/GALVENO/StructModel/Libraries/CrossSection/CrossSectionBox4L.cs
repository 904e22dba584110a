namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Closed box made of four angles at its corners.
	/// </summary>
	public class CrossSectionBox4L : CrossSection
	{
	}
}
