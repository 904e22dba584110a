using PrideZa.CssData.Shapes;

namespace PrideZa.CssShapes.Models
{
	/// <summary>A cross-section being edited whose shape is of type T; the property grid edits Shape and Materials.</summary>
	public class CssModel<T> : ICssModel where T : ICssShape
	{
		public T Shape { get; set; }

		public ICssShape ShapeObj => Shape;

		public int[] Materials { get; set; }

		public string Name { get; set; }

		public string UserName { get; set; }

		public CssRefNamed Parent { get; set; }

		public bool MaterialsVisible { get; set; } = true;
	}
}
