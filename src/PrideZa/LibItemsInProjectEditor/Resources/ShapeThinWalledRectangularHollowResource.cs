/*
 * Describes how a thin-walled rectangular hollow cross-section appears in a property grid. It
 * registers height, width, wall thickness and inner radius, all in the geometry group and shown in
 * millimetres. No mirror flags are registered for this shape.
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
    internal class ShapeThinWalledRectangularHollowResource : ICssShapeResource<ShapeThinWalledRectangularHollow>
    {
        /// <inheritdoc/>
        public void Setup(PGBuilder<ShapeThinWalledRectangularHollow> builder)
        {
			// Height uses the same minimum-value check as Width and the other lengths in this
			// shape.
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

			// Thickness takes a smaller minimum, 0.0006, than the 0.001 used by the other three
			// lengths, so a wall below 0.001 but at least 0.0006 still passes.
			builder
				.AddProperty(x => x.Thickness)
				.WithGroup(SharedCssModelResource.GeometryGroup)
				.WithName(() => Resources.Thickness)
				.WithTooltip(() => Resources.Thickness)
				.WithUnit(Dimension.Millimeter)
				.WithCssMinValueValidation(0.0006);

			// The inner radius has only a fixed minimum; nothing here relates it to Thickness,
			// Height or Width.
			builder
				.AddProperty(x => x.InnerRadius)
				.WithGroup(SharedCssModelResource.GeometryGroup)
				.WithName(() => Resources.InnerRadius)
				.WithTooltip(() => Resources.InnerRadius)
				.WithUnit(Dimension.Millimeter)
				.WithCssMinValueValidation(0.001);
		}
	}
}
