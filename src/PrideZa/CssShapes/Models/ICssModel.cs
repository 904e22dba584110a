using PrideZa.CssData.Shapes;

namespace PrideZa.CssShapes.Models
{
	/// <summary>
	/// A cross-section being edited: its shape, the material ids of the shape's material slots,
	/// its names and the stored section it derives from, if any.
	/// </summary>
	public interface ICssModel
	{
		ICssShape ShapeObj { get; }

		int[] Materials { get; }

		string Name { get; }

		string UserName { get; }

		CssRefNamed Parent { get; }

		/// <summary>Whether the editor shows the material slots.</summary>
		bool MaterialsVisible { get; set; }
	}
}
