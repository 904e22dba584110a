/*
 * Registers, on a property-grid builder, how the editable values of a ShapeThinWalledZed appear
 * and are checked. MirrorZ goes in the general group, and Height, Width, Lip, Thickness and Radius
 * go in the geometry group as dimensions. Setup keeps no state. Lip alone is checked against a
 * bound taken from the same shape's Thickness + Radius, while the other lengths use the
 * minimum-value check.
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
    /// Differs from the Z resource only by adding Lip.
    /// </summary>
    internal class ShapeThinWalledZedResource : ICssShapeResource<ShapeThinWalledZed>
    {
        #region Public methods

        public void Setup(PGBuilder<ShapeThinWalledZed> builder)
        {
            // Added without a unit or a validation rule.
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

            // With a thickness of 1.5 and a radius of 2, the bound for Lip is 3.5, so raising
            // Thickness or Radius can change whether an unchanged Lip passes.
            builder.AddProperty(x => x.Lip)
                .WithUnit(TypeUnit.Dimension)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.Lip)
                .WithTooltip(() => Resources.Lip)
                .CssShouldBeGreaterThan(x => x.Thickness + x.Radius);

            builder.AddProperty(x => x.Thickness)
                .WithUnit(TypeUnit.Dimension)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.Thickness)
                .WithTooltip(() => Resources.Thickness)
                .WithCssMinValueValidation();

            // Label text comes from Resources.InnerRadius.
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
