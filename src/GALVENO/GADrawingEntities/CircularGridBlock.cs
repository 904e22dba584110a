using CI.DataModel;

namespace GALVENO.GADrawingEntities
{
	/// <summary>A circular grid block of the drawing, kept as a model element.</summary>
	public class CircularGridBlock : ElementBase
	{
	}
}
