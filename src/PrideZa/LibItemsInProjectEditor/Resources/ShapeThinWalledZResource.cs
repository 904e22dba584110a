/*
 * Registers, on a property-grid builder, how the editable values of a ShapeThinWalledZ appear.
 * MirrorZ goes in the general group, and Height, Width, Thickness and Radius go in the geometry
 * group as dimensions with the minimum-value check. Setup holds no state and only adds descriptors
 * to the builder it receives.
 */
using SyneLin.Common;
using PrideZa.CssData.Shapes;
using PrideZa.PropertyGrid;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Toolkit.Units;

namespace PrideZa.LibItemsInProjectEditor.Resources
{
    using SyneLin.WsLibCssService.Properties;

    /// <summary>
    /// Registers the same properties and rules as the U-shape resource; only the shape type
    /// differs.
    /// </summary>
    internal class ShapeThinWalledZResource : ICssShapeResource<ShapeThinWalledZ>
    {
        #region Public methods

        /// <summary>
        /// Every length gets TypeUnit.Dimension and the minimum-value check, and none depends on
        /// another property.
        /// </summary>
        public void Setup(PGBuilder<ShapeThinWalledZ> builder)
        {
            builder.AddProperty(x => x.MirrorZ)
                .WithGroup(SharedCssModelResource.GeneralGroup)
                .WithName(() => Resources.CssMirrorZ)
                .WithTooltip(() => Resources.CssMirrorZ);

            builder.AddProperty(x => x.Height)
                .WithUnit(TypeUnit.Dimension)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.Height)
                .WithTooltip(() => Resources.Height)
                .WithCssMinValueValidation();

            builder.AddProperty(x => x.Width)
                .WithUnit(TypeUnit.Dimension)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.Width)
                .WithTooltip(() => Resources.Width)
                .WithCssMinValueValidation();

            builder.AddProperty(x => x.Thickness)
                .WithUnit(TypeUnit.Dimension)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.Thickness)
                .WithTooltip(() => Resources.Thickness)
                .WithCssMinValueValidation();

            // The Radius property is shown with the InnerRadius text.
            builder.AddProperty(x => x.Radius)
                .WithUnit(TypeUnit.Dimension)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.InnerRadius)
                .WithTooltip(() => Resources.InnerRadius)
                .WithCssMinValueValidation();
        }

        #endregion

    }
}
