/*
 * Describes how a steel angle shape is shown and checked in a property grid by registering its
 * properties on a PGBuilder. The mirror flags MirrorZ and MirrorY go into the general group.
 * Height, width, thickness and the two radii go into the geometry group as lengths. Setup only
 * configures rows and reads no shape values itself.
 */
using SyneLin.Common;
using PrideZa.CssData.Shapes;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Toolkit.Units;
using PrideZa.PropertyGrid.Toolkit.Validators;

namespace PrideZa.LibItemsInProjectEditor.Resources;

using Resources = SyneLin.WsLibCssService.Properties.Resources;

internal class ShapeSteelAngleResource : ICssShapeResource<ShapeSteelAngle>
{
	/// <summary>
	/// Each AddProperty call starts one row, and the chained calls attach its group, label,
	/// tooltip, unit and validator; the same resource string serves as both label and tooltip.
	/// </summary>
	public void Setup(PGBuilder<ShapeSteelAngle> builder)
	{
		builder
			.AddProperty(x => x.MirrorZ)
			.WithGroup(SharedCssModelResource.GeneralGroup)
			.WithName(() => Resources.CssMirrorZ)
			.WithTooltip(() => Resources.CssMirrorZ);

		builder
			.AddProperty(x => x.MirrorY)
			.WithGroup(SharedCssModelResource.GeneralGroup)
			.WithName(() => Resources.CssMirrorY)
			.WithTooltip(() => Resources.CssMirrorY);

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
			.AddProperty(x => x.Thickness)
			.WithGroup(SharedCssModelResource.GeometryGroup)
			.WithName(() => Resources.Thickness)
			.WithTooltip(() => Resources.Thickness)
			.WithUnit(TypeUnit.Length)
			.WithTestCssSteelDimensions();

		// The radii take ShouldBePositive instead of WithTestCssSteelDimensions, so they are
		// checked by a different rule than the plate dimensions.
		builder
			.AddProperty(x => x.InnerRadius)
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
