/*
 * Configures how the six geometry values of a ShapeThinWalled2Co are shown and validated in a
 * property grid. Each value goes into the shared geometry group, takes a length unit and uses the
 * same localized text as its name and its tooltip.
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

    internal class ShapeThinWalled2CoResource : ICssShapeResource<ShapeThinWalled2Co>
    {
        public void Setup(PGBuilder<ShapeThinWalled2Co> builder)
        {
            // Name and tooltip are given as lambdas, so the resource text is read whenever the
            // builder calls them, not once during Setup.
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

            // Lip has no fixed minimum. It is checked against the sum of thickness and inner
            // radius, so a thickness of 2 and a radius of 3 give a bound of 5.
            builder.AddProperty(x => x.Lip)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Properties.Resources.Lip)
                .WithTooltip(() => Properties.Resources.Lip)
                .WithUnit(TypeUnit.Length)
                .CssShouldBeGreaterThan(x => x.Thickness + x.Radius);

            builder.AddProperty(x => x.Thickness)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Properties.Resources.Thickness)
                .WithTooltip(() => Properties.Resources.Thickness)
                .WithUnit(TypeUnit.Length)
                .WithCssMinValueValidation(0.001);

            // Radius is labelled with the inner radius text.
            builder.AddProperty(x => x.Radius)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Properties.Resources.InnerRadius)
                .WithTooltip(() => Properties.Resources.InnerRadius)
                .WithUnit(TypeUnit.Length)
                .WithCssMinValueValidation(0.001);

            // Distance uses ShouldBePositive instead of the 0.001 minimum that height, width,
            // thickness and radius use.
            builder.AddProperty(x => x.Distance)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Properties.Resources.Distance)
                .WithTooltip(() => Properties.Resources.Distance)
                .WithUnit(TypeUnit.Length)
                .ShouldBePositive();
        }
    }
}
