/*
 * Sets up the property-grid rows for the thin-walled C shape: a MirrorZ flag in the general group
 * and five distances in the geometry group. Each row chains a group, a localized name and tooltip
 * (both from the same resource string), a unit and a check onto the builder passed to Setup.
 * Height, Width, Thickness and Radius get a 0.001 floor, while Lip is checked against the sum of
 * two other rows.
 */
using SyneLin.Common;
using PrideZa.CssData.Shapes;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Toolkit.Units;

namespace PrideZa.LibItemsInProjectEditor.Resources
{
    using Resources = SyneLin.WsLibCssService.Properties.Resources;

    internal class ShapeThinWalledCResource : ICssShapeResource<ShapeThinWalledC>
    {
        public void Setup(PGBuilder<ShapeThinWalledC> builder)
        {
            // MirrorZ has no unit or validation. Name and tooltip are lambdas, so each resource
            // string is read when the grid asks for it, not once when Setup runs.
            builder.AddProperty(x => x.MirrorZ)
                    .WithGroup(SharedCssModelResource.GeneralGroup)
                    .WithName(() => Resources.CssMirrorZ)
                    .WithTooltip(() => Resources.CssMirrorZ);

            builder.AddProperty(x => x.Height)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.Height)
                .WithTooltip(() => Resources.Height)
                .WithUnit(TypeUnit.Distance)
                .WithCssMinValueValidation(0.001);

            builder.AddProperty(x => x.Width)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.Width)
                .WithTooltip(() => Resources.Width)
                .WithUnit(TypeUnit.Distance)
                .WithCssMinValueValidation(0.001);


            // Lip has no fixed floor; it must exceed Thickness plus Radius of the same shape
            // instance. For example, Thickness 2 and Radius 3 require a Lip above 5.
            builder.AddProperty(x => x.Lip)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.Lip)
                .WithTooltip(() => Resources.Lip)
                .WithUnit(TypeUnit.Distance)
                .CssShouldBeGreaterThan(x => x.Thickness + x.Radius);

            builder.AddProperty(x => x.Thickness)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.Thickness)
                .WithTooltip(() => Resources.Thickness)
                .WithUnit(TypeUnit.Distance)
                .WithCssMinValueValidation(0.001);

            // The Radius property is labelled InnerRadius in the grid.
            builder.AddProperty(x => x.Radius)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.InnerRadius)
                .WithTooltip(() => Resources.InnerRadius)
                .WithUnit(TypeUnit.Distance)
                .WithCssMinValueValidation(0.001);
        }
    }
}
