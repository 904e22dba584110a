using PrideZa.PropertyGrid.Builder;

namespace PrideZa.BimApiLinkCssPropertyModel
{
	/// <summary>
	/// Sets a property grid field of a shape to be shown in a length unit.
	/// </summary>
	public static class DimensionUnitExtensions
	{
		public static PropertyBuilder<T, TProperty> WithUnit<T, TProperty>(this PropertyBuilder<T, TProperty> builder, Dimension unit)
		{
			builder.SetUnit(unit);
			return builder;
		}
	}
}
