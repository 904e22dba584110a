using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.Geometry
{
	/// <summary>Editor model of a rectangular opening (<see cref="RectanglePoly"/>) of a cross-section.</summary>
	public class OpeningRectangleVM : OpeningGeneralShapeVM
	{
		public OpeningRectangleVM(ICrossSection crossSection, double cover, IPolyLine2D opening)
			: base(crossSection, cover, opening)
		{
		}
	}
}
