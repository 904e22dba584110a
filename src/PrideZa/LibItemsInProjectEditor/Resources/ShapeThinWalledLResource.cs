/*
 * Describes how a thin-walled L cross-section appears in a property grid. Setup registers its two
 * mirror flags under the general group and its four lengths under the geometry group, each with a
 * localized name and tooltip. Each length is displayed in millimetres and carries the same 0.001
 * minimum-value check.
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
    internal class ShapeThinWalledLResource : ICssShapeResource<ShapeThinWalledL>
    {
        /// <inheritdoc/>
        public void Setup(PGBuilder<ShapeThinWalledL> builder)
        {
			// Name and tooltip share one resource string, and passing them as lambdas defers the
			// lookup until the grid reads the text.
			builder
				.AddProperty(x => x.MirrorY)
				.WithGroup(SharedCssModelResource.GeneralGroup)
				.WithName(() => Resources.CssMirrorY)
				.WithTooltip(() => Resources.CssMirrorY);

			builder
				.AddProperty(x => x.MirrorZ)
				.WithGroup(SharedCssModelResource.GeneralGroup)
				.WithName(() => Resources.CssMirrorZ)
				.WithTooltip(() => Resources.CssMirrorZ);

			// Height, width, thickness and inner radius all use 0.001 as their minimum, so a zero
			// or negative length fails validation. Each bound is fixed and does not depend on the
			// other lengths.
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
