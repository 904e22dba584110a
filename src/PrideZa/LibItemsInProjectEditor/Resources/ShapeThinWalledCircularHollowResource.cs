/*
 * Configures the two geometry values of a ShapeThinWalledCircularHollow for a property grid. Both
 * go into the shared geometry group with a length unit, one localized text as name and tooltip,
 * and a minimum of 0.001.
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

    internal class ShapeThinWalledCircularHollowResource : ICssShapeResource<ShapeThinWalledCircularHollow>
    {
        public void Setup(PGBuilder<ShapeThinWalledCircularHollow> builder)
        {
            builder.AddProperty(x => x.Diameter)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Properties.Resources.Diameter)
                .WithTooltip(() => Properties.Resources.Diameter)
                .WithUnit(TypeUnit.Length)
                .WithCssMinValueValidation(0.001);

            // Thickness gets only its own minimum; no rule here relates it to the diameter.
            builder.AddProperty(x => x.Thickness)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Properties.Resources.Thickness)
                .WithTooltip(() => Properties.Resources.Thickness)
                .WithUnit(TypeUnit.Length)
                .WithCssMinValueValidation(0.001);
        }
    }
}
