using CI.DataModel;

namespace GALVENO.GADrawingEntities
{
	/// <summary>A rectangular grid block of the drawing, kept as a model element.</summary>
	public class RectangularGridBlock : ElementBase
	{
	}
}
