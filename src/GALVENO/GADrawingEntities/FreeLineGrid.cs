using CI.DataModel;

namespace GALVENO.GADrawingEntities
{
	/// <summary>A grid of free lines block of the drawing, kept as a model element.</summary>
	public class FreeLineGrid : ElementBase
	{
	}
}
