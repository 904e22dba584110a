using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.Geometry
{
	/// <summary>Editor model of a circular opening (<see cref="ShapeOPoly"/>) of a cross-section.</summary>
	public class OpeningShapeOVM : OpeningGeneralShapeVM
	{
		public OpeningShapeOVM(ICrossSection crossSection, double cover, IPolyLine2D opening)
			: base(crossSection, cover, opening)
		{
		}
	}
}
