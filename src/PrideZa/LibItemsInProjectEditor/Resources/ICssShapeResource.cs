using PrideZa.PropertyGrid.Builder;

namespace PrideZa.LibItemsInProjectEditor.Resources
{
	/// <summary>
	/// Sets up the property grid fields of one cross-section shape type.
	/// </summary>
	internal interface ICssShapeResource<T>
	{
		void Setup(PGBuilder<T> builder);
	}
}
