/*
 * Configures the eight geometry values of a ShapeThinWalled2Cpo for a property grid, with a second
 * lip and its angle added to the lipped shape. Every value sits in the shared geometry group and
 * uses one localized text as both name and tooltip. All values except the angle take a length
 * unit.
 */
using SyneLin.Common;
using SyneLin.WsLibCssService;
using PrideZa.CssData.Shapes;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Toolkit.Units;
using PrideZa.PropertyGrid.Toolkit.Validators;
using PrideZa.PropertyGrid.WsLib.Shapes;

namespace PrideZa.LibItemsInProjectEditor.Resources
{
    using Properties = SyneLin.WsLibCssService.Properties;

    internal class ShapeThinWalled2CpoResource : ICssShapeResource<ShapeThinWalled2Cpo>
    {
        public void Setup(PGBuilder<ShapeThinWalled2Cpo> builder)
        {
            builder.AddProperty(x => x.Height)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Properties.Resources.Height)
                .WithTooltip(() => Properties.Resources.Height)
                .WithUnit(TypeUnit.Length)
                .WithCssMinValueValidation(0.001);

            builder.AddProperty(x => x.Width)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Properties.Resources.Width)
                .WithTooltip(() => Properties.Resources.Width)
                .WithUnit(TypeUnit.Length)
                .WithCssMinValueValidation(0.001);

            // Lip is bounded by thickness plus inner radius rather than by a fixed minimum, so a
            // thickness of 1.5 and a radius of 2 give a bound of 3.5.
            builder.AddProperty(x => x.Lip)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Properties.Resources.Lip)
                .WithTooltip(() => Properties.Resources.Lip)
                .WithUnit(TypeUnit.Length)
                .CssShouldBeGreaterThan(x => x.Thickness + x.Radius);

            // Lip2 gets its own 0.001 minimum and is not tied to the first lip or to the
            // thickness.
            builder.AddProperty(x => x.Lip2)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Properties.Resources.Lip2)
                .WithTooltip(() => Properties.Resources.Lip2)
                .WithUnit(TypeUnit.Length)
                .WithCssMinValueValidation(0.001);

            // The angle takes an angle unit, and no validator is attached to it here.
            builder.AddProperty(x => x.Lip2angle)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Properties.Resources.Lip2Angle)
                .WithTooltip(() => Properties.Resources.Lip2Angle)
                .WithUnit(TypeUnit.Angle);

            builder.AddProperty(x => x.Thickness)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Properties.Resources.Thickness)
                .WithTooltip(() => Properties.Resources.Thickness)
                .WithUnit(TypeUnit.Length)
                .WithCssMinValueValidation(0.001);

            // Radius is shown under the inner radius text, and it is the same value that the lip
            // bound adds.
            builder.AddProperty(x => x.Radius)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Properties.Resources.InnerRadius)
                .WithTooltip(() => Properties.Resources.InnerRadius)
                .WithUnit(TypeUnit.Length)
                .WithCssMinValueValidation(0.001);

            // Distance only needs to be positive instead of meeting the 0.001 minimum.
            builder.AddProperty(x => x.Distance)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Properties.Resources.Distance)
                .WithTooltip(() => Properties.Resources.Distance)
                .WithUnit(TypeUnit.Length)
                .ShouldBePositive();
        }
    }
}
