using PrideZa.CssData.Shapes;
using PrideZa.CssShapes.Models;

namespace PrideZa.LibItemsInProjectEditor.Controls
{
	/// <summary>
	/// The value of the general steel section selector: the chosen stored section, its drawing and
	/// the material the drawing's components take by default.
	/// </summary>
	public class GcssShapeControlValue
	{
		public CssRefNamed Value { get; set; }

		/// <summary>What the shape selector dialog is opened with; handed on unchanged to the value the dialog answers.</summary>
		public object DialogInputs { get; set; }

		public GcssShapeData ShapeData { get; set; }

		public int DefaultMaterialId { get; set; }
	}
}
