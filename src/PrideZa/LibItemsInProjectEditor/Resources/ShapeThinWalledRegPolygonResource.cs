/*
 * Describes how a thin-walled regular polygon cross-section appears in a property grid. It
 * registers radius, vertex count, thickness and fold radius, all in the geometry group.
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
    using SyneLin.WsLibCssService.Properties;

    internal class ShapeThinWalledRegPolygonResource : ICssShapeResource<ShapeThinWalledRegPolygon>
    {
        /// <inheritdoc/>
        public void Setup(PGBuilder<ShapeThinWalledRegPolygon> builder)
        {
			// The radius takes a larger minimum, 0.005, than the 0.001 used for thickness and fold
			// radius.
			builder
				.AddProperty(x => x.Radius)
				.WithGroup(SharedCssModelResource.GeometryGroup)
				.WithName(() => Resources.Radius)
				.WithTooltip(() => Resources.Radius)
				.WithUnit(Dimension.Millimeter)
				.WithCssMinValueValidation(0.005);

			// Vertices is registered without a unit or a minimum-value check, unlike the three
			// lengths around it.
			builder
				.AddProperty(x => x.Vertices)
				.WithGroup(SharedCssModelResource.GeometryGroup)
				.WithName(() => Resources.Vertices)
				.WithTooltip(() => Resources.Vertices);

			builder
				.AddProperty(x => x.Thickness)
				.WithGroup(SharedCssModelResource.GeometryGroup)
				.WithName(() => Resources.Thickness)
				.WithTooltip(() => Resources.Thickness)
				.WithUnit(Dimension.Millimeter)
				.WithCssMinValueValidation(0.001);

			// FoldRadius has only its own fixed minimum and is not compared with Radius or
			// Thickness.
			builder
				.AddProperty(x => x.FoldRadius)
				.WithGroup(SharedCssModelResource.GeometryGroup)
				.WithName(() => Resources.FoldRadius)
				.WithTooltip(() => Resources.FoldRadius)
				.WithUnit(Dimension.Millimeter)
				.WithCssMinValueValidation(0.001);
		}
	}
}
