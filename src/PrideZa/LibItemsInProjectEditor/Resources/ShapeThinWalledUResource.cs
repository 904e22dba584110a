/*
 * Registers, on a property-grid builder, how the five editable values of a ShapeThinWalledU
 * appear. MirrorZ goes in the general group, and Height, Width, Thickness and Radius go in the
 * geometry group as dimensions, each with the shared minimum-value validation. Setup keeps no
 * state and only adds descriptors to the builder passed in.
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
    /// Unlike the sigma and zed resources, no value here is checked against another; every length
    /// uses only the minimum-value rule.
    /// </summary>
    internal class ShapeThinWalledUResource : ICssShapeResource<ShapeThinWalledU>
    {
        #region Public methods

        /// <summary>
        /// Name and tooltip share one resource string per property.
        /// </summary>
        public void Setup(PGBuilder<ShapeThinWalledU> builder)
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

            builder.AddProperty(x => x.Thickness)
                .WithUnit(TypeUnit.Dimension)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.Thickness)
                .WithTooltip(() => Resources.Thickness)
                .WithCssMinValueValidation();

            // Labelled and tooltipped with the InnerRadius text.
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
