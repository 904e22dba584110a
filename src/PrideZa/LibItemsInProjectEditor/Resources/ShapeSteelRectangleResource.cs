/*
 * Registers two property-grid rows for a steel rectangle shape, Height and Width, both lengths in
 * the geometry group checked by WithTestCssSteelDimensions.
 */
using SyneLin.Common;
using PrideZa.CssData.Shapes;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Toolkit.Units;

namespace PrideZa.LibItemsInProjectEditor.Resources;

using Resources = SyneLin.WsLibCssService.Properties.Resources;

internal class ShapeSteelRectangleResource : ICssShapeResource<ShapeSteelRectangle>
{
	/// <summary>
	/// This Setup adds no mirror, thickness or radius rows.
	/// </summary>
	public void Setup(PGBuilder<ShapeSteelRectangle> builder)
	{
		builder
			.AddProperty(x => x.Height)
			.WithGroup(SharedCssModelResource.GeometryGroup)
			.WithName(() => Resources.Height)
			.WithTooltip(() => Resources.Height)
			.WithUnit(TypeUnit.Length)
			.WithTestCssSteelDimensions();
		builder
			.AddProperty(x => x.Width)
			.WithGroup(SharedCssModelResource.GeometryGroup)
			.WithName(() => Resources.Width)
			.WithTooltip(() => Resources.Width)
			.WithUnit(TypeUnit.Length)
			.WithTestCssSteelDimensions();
	}
}
