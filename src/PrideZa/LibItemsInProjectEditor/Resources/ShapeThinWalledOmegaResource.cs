/*
 * Describes how a thin-walled omega cross-section appears in a property grid. It registers one
 * mirror flag in the general group and five lengths in the geometry group, all shown in
 * millimetres. Four lengths get a fixed 0.001 minimum. The top flange width is instead checked
 * against a bound computed from the shape's own thickness and radius.
 */
using SyneLin.WsLibCssService.Properties;
using PrideZa.BimApiLinkCssPropertyModel;
using PrideZa.CssData.Shapes;
using PrideZa.LibItemsInProjectEditor.Resources.CrossSection;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Builder.OtherProperties;
using PrideZa.PropertyGrid.Builder.OtherProperties.Tags;

namespace PrideZa.LibItemsInProjectEditor.Resources
{
    using Resources = SyneLin.WsLibCssService.Properties.Resources;
    internal class ShapeThinWalledOmegaResource : ICssShapeResource<ShapeThinWalledOmega>
    {
        /// <inheritdoc/>
        public void Setup(PGBuilder<ShapeThinWalledOmega> builder)
        {
			// Only the mirror about Y is exposed for this shape; unlike the L shape, no MirrorZ
			// entry is registered.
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
				.WithUnit(Dimension.Millimeter)
				.WithCssMinValueValidation(0.001);

			builder
				.AddProperty(x => x.Width)
				.WithGroup(SharedCssModelResource.GeometryGroup)
				.WithName(() => Resources.Width)
				.WithTooltip(() => Resources.Width)
				.WithUnit(Dimension.Millimeter)
				.WithCssMinValueValidation(0.001);

			// The bound is computed from the current Thickness and Radius, so editing either one
			// can change whether the flange width passes. For example, with Thickness 2 and Radius
			// 3 the width must exceed 2·2 + 2·3 = 10. No fixed minimum is added to this property.
			builder
				.AddProperty(x => x.TopFlangeWidth)
				.WithGroup(SharedCssModelResource.GeometryGroup)
				.WithName(() => Resources.TopFlangeWidth)
				.WithTooltip(() => Resources.TopFlangeWidth)
				.WithUnit(Dimension.Millimeter)
				.CssShouldBeGreaterThan(x => 2 * x.Thickness + 2 * x.Radius, false);

			builder
				.AddProperty(x => x.Thickness)
				.WithGroup(SharedCssModelResource.GeometryGroup)
				.WithName(() => Resources.Thickness)
				.WithTooltip(() => Resources.Thickness)
				.WithUnit(Dimension.Millimeter)
				.WithCssMinValueValidation(0.001);

			builder
				.AddProperty(x => x.Radius)
				.WithGroup(SharedCssModelResource.GeometryGroup)
				.WithName(() => Resources.InnerRadius)
				.WithTooltip(() => Resources.InnerRadius)
				.WithUnit(Dimension.Millimeter)
				.WithCssMinValueValidation(0.001);
		}
	}
}
