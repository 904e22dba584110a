/*
 * Registers the property-grid rows of a steel channel shape: a single MirrorZ flag in the general
 * group, then its geometry. Height, width, flange thickness and web thickness are lengths checked
 * by WithTestCssSteelDimensions. The taper and the two radii are checked by ShouldBePositive.
 * Unlike the angle resource, no MirrorY row is added.
 */
using SyneLin.Common;
using PrideZa.CssData.Shapes;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Toolkit.Units;
using PrideZa.PropertyGrid.Toolkit.Validators;

namespace PrideZa.LibItemsInProjectEditor.Resources;

using Resources = SyneLin.WsLibCssService.Properties.Resources;

internal class ShapeSteelChannelResource : ICssShapeResource<ShapeSteelChannel>
{
	public void Setup(PGBuilder<ShapeSteelChannel> builder)
	{
		builder
			.AddProperty(x => x.MirrorZ)
			.WithGroup(SharedCssModelResource.GeneralGroup)
			.WithName(() => Resources.CssMirrorZ)
			.WithTooltip(() => Resources.CssMirrorZ);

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

		// FlangeTaper is the only row here measured with TypeUnit.Angle, so it is entered and
		// shown in angle units rather than as a length.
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

		// WebFlangeRadius and EdgeRadius are labelled with the R and R1 resource strings, the same
		// labels the angle resource uses for its inner and edge radii.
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
