using PrideZa.CssShapes.Models;

namespace PrideZa.LibItemsInProjectEditor.Controls
{
	/// <summary>The value of the shape selector property: the chosen stored section.</summary>
	public class ShapeControlValue
	{
		public CssRefNamed Value { get; set; }

		/// <summary>What the shape selector dialog is opened with; handed on unchanged to the value the dialog answers.</summary>
		public object DialogInputs { get; set; }
	}
}
