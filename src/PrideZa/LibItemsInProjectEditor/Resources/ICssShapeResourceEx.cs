using PrideZa.CssData.Shapes;
using PrideZa.CssShapes.Models;
using PrideZa.PropertyGrid.Builder;

namespace PrideZa.LibItemsInProjectEditor.Resources
{
	/// <summary>
	/// Sets up the property grid fields of one cross-section shape type, and also fields of the
	/// cross-section model holding it (such as the welds, which take a material slot of the model).
	/// </summary>
	internal interface ICssShapeResourceEx<T> : ICssShapeResource<T>
		where T : ICssShape
	{
		void Setup(PGBuilder<CssModel<T>> builder);
	}
}
