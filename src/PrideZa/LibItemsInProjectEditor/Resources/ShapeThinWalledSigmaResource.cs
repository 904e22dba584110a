/*
 * Registers, on a property-grid builder, how the editable values of a ShapeThinWalledSigma appear
 * and are checked. Each property gets a group, a localized name and a tooltip, and each length
 * also gets a dimension unit and a validation rule. Setup keeps no state and only adds descriptors
 * to the builder it is given. Lip and EdgeWebPartHeight are checked against the same shape's
 * Thickness + Radius, so editing either of those two values can change whether Lip and
 * EdgeWebPartHeight pass.
 */
using SyneLin.Common;
using PrideZa.CssData.Shapes;
using PrideZa.PropertyGrid;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Toolkit.Units;

namespace PrideZa.LibItemsInProjectEditor.Resources
{
    using SyneLin.WsLibCssService.Properties;

    internal class ShapeThinWalledSigmaResource : ICssShapeResource<ShapeThinWalledSigma>
    {
        #region Public methods

        /// <summary>
        /// Name and tooltip take delegates, so the resource text is read when the builder calls
        /// them, not here; each property uses one string for both.
        /// </summary>
        public void Setup(PGBuilder<ShapeThinWalledSigma> builder)
        {
            // The only entry in the general group, and the only one with neither a unit nor a
            // validation rule.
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

            // The bound is recomputed from the same shape: a thickness of 2 and a radius of 3 give
            // Lip a bound of 5.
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

            // Shown under the InnerRadius label, not Radius.
            builder.AddProperty(x => x.Radius)
                .WithUnit(TypeUnit.Dimension)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.InnerRadius)
                .WithTooltip(() => Resources.InnerRadius)
                .WithCssMinValueValidation();

            builder.AddProperty(x => x.MidWebHeight)
                .WithUnit(TypeUnit.Dimension)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.MidWebHeight)
                .WithTooltip(() => Resources.MidWebHeight)
                .WithCssMinValueValidation();

            // Uses the same Thickness + Radius bound as Lip.
            builder.AddProperty(x => x.EdgeWebPartHeight)
                .WithUnit(TypeUnit.Dimension)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.EdgeWebPartHeight)
                .WithTooltip(() => Resources.EdgeWebPartHeight)
                .CssShouldBeGreaterThan(x => x.Thickness + x.Radius);

            // Labelled from Resources.WebFoldDeep.
            builder.AddProperty(x => x.WebFoldDepth)
                .WithUnit(TypeUnit.Dimension)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.WebFoldDeep)
                .WithTooltip(() => Resources.WebFoldDeep)
                .WithCssMinValueValidation();

        }

        #endregion

    }
}
