using PrideZa.CssShapes.Models;

namespace PrideZa.LibItemsInProjectEditor.Controls
{
	/// <summary>The value of the shape selector property: the chosen stored section.</summary>
	public class ShapeControlValue
	{
		public CssRefNamed Value { get; set; }
	}
}
