using SyneLin.Common;
using PrideZa.CssData.Shapes;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Toolkit.Units;
using PrideZa.PropertyGrid.Toolkit.Validators;

namespace PrideZa.LibItemsInProjectEditor.Resources;

using Resources = SyneLin.WsLibCssService.Properties.Resources;

internal class ShapeSteelIResource : ICssShapeResource<ShapeSteelI>
{
	/// <summary>
	/// Each row uses one resource string for both its label and its tooltip.
	/// </summary>
	public void Setup(PGBuilder<ShapeSteelI> builder)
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

		builder
			.AddProperty(x => x.FlangeThickness)
			.WithGroup(SharedCssModelResource.GeometryGroup)
			.WithName(() => Resources.FlangeThickness)
			.WithTooltip(() => Resources.FlangeThickness)
			.WithUnit(TypeUnit.Length)
			.WithTestCssSteelDimensions();

		// The taper uses TypeUnit.Angle, so unlike the other rows here it is not a length.
		builder
			.AddProperty(x => x.FlangeTaper)
			.WithGroup(SharedCssModelResource.GeometryGroup)
			.WithName(() => Resources.FlangeTaper)
			.WithTooltip(() => Resources.FlangeTaper)
			.WithUnit(TypeUnit.Angle)
			.ShouldBePositive();

		builder
			.AddProperty(x => x.WebThickness)
			.WithGroup(SharedCssModelResource.GeometryGroup)
			.WithName(() => Resources.WebThickness)
			.WithTooltip(() => Resources.WebThickness)
			.WithUnit(TypeUnit.Length)
			.WithTestCssSteelDimensions();

		builder
			.AddProperty(x => x.WebFlangeRadius)
			.WithGroup(SharedCssModelResource.GeometryGroup)
			.WithName(() => Resources.R)
			.WithTooltip(() => Resources.R)
			.WithUnit(TypeUnit.Length)
			.ShouldBePositive();

		builder
			.AddProperty(x => x.EdgeRadius)
			.WithGroup(SharedCssModelResource.GeometryGroup)
			.WithName(() => Resources.R1)
			.WithTooltip(() => Resources.R1)
			.WithUnit(TypeUnit.Length)
			.ShouldBePositive();
	}
}
