using PrideZa.CssData.Shapes;

namespace PrideZa.CssShapes.Models
{
	/// <summary>A general (freely drawn) steel cross-section being edited.</summary>
	public interface ICssModelGeneral : ICssModel
	{
		ShapeSteelGcss Shape { get; }
	}
}
