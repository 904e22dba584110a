/*
 * Sets up the property-grid rows for the thin-walled Cp shape. It has the same MirrorZ, Height,
 * Width, Lip, Thickness and Radius rows as the C shape, plus a second lip given by a length and an
 * angle. Each row chains a group, a localized name and tooltip, a unit and, for most rows, a check
 * onto the builder passed to Setup. Distances other than Lip get a 0.001 floor; Lip is compared
 * with Thickness plus Radius.
 */
using SyneLin.Common;
using PrideZa.CssData.Shapes;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Toolkit.Units;

namespace PrideZa.LibItemsInProjectEditor.Resources
{
    using Resources = SyneLin.WsLibCssService.Properties.Resources;

    internal class ShapeThinWalledCpResource : ICssShapeResource<ShapeThinWalledCp>
    {
        public void Setup(PGBuilder<ShapeThinWalledCp> builder)
        {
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


            // Lip must be greater than Thickness plus Radius, so with Thickness 1.5 and Radius 2
            // any Lip up to 3.5 fails. Changing either of those rows can therefore make a stored
            // Lip invalid.
            builder.AddProperty(x => x.Lip)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.Lip)
                .WithTooltip(() => Resources.Lip)
                .WithUnit(TypeUnit.Distance)
                .CssShouldBeGreaterThan(x => x.Thickness + x.Radius);

            // Lip2 only gets the 0.001 floor and is not tied to Thickness, Radius or the first
            // Lip.
            builder.AddProperty(x => x.Lip2)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.Lip2)
                .WithTooltip(() => Resources.Lip2)
                .WithUnit(TypeUnit.Distance)
                .WithCssMinValueValidation(0.001);

            // Lip2angle uses the angle unit but has no validation, so the grid applies no range
            // check to it.
            builder.AddProperty(x => x.Lip2angle)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.Lip2Angle)
                .WithTooltip(() => Resources.Lip2Angle)
                .WithUnit(TypeUnit.Angle);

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
