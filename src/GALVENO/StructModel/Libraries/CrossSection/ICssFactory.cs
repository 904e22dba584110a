using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Builds cross-sections of the basic shapes.
	/// </summary>
	public interface ICssFactory
	{
		ICrossSection CreateRectangle(double width, double height, IMaterial material, int id);

		ICrossSection CreateTCrossSection(double width, double height, double webThickness, double flangeThickness, IMaterial material, int id);

		ICrossSection CreateISection(double height, double upperFlangeWidth, double bottomFlangeWidth, double upperFlangeThickness, double bottomFlangeThickness, double webThickness, IMaterial material, int id);

		ICrossSection CreateCrossSectionTrev(double width, double height, double webThickness, double flangeThickness, IMaterial material, int id);
	}
}
