using SyneLin.Common;
using SyneLin.WsLibCssService;
using PrideZa.CssData.Shapes;
using PrideZa.LibItemsInProjectEditor.PropertyGridView;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Toolkit.Shapes;
using PrideZa.PropertyGrid.Toolkit.Units;
using PrideZa.PropertyGrid.Toolkit.Validators;
using System.Resources;

namespace PrideZa.LibItemsInProjectEditor.Resources;

internal class ShapeSteelRectangularHollowResource : ICssShapeResource<ShapeSteelRectangularHollow>
{
    public void Setup(PGBuilder<ShapeSteelRectangularHollow> builder)
    {

        builder
                    .AddProperty(x => x.Height)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => SyneLin.WsLibCssService.Properties.Resources.Height)
                    .WithTooltip(() => SyneLin.WsLibCssService.Properties.Resources.Height)
                    .WithUnit(TypeUnit.Height)
                    .WithTestCssSteelDimensions();
        builder
                    .AddProperty(x => x.Width)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => SyneLin.WsLibCssService.Properties.Resources.Width)
                    .WithTooltip(() => SyneLin.WsLibCssService.Properties.Resources.Width)
                    .WithUnit(TypeUnit.Height)
                    .WithTestCssSteelDimensions();
        builder
                    .AddProperty(x => x.Thickness)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => SyneLin.WsLibCssService.Properties.Resources.Thickness)
                    .WithTooltip(() => SyneLin.WsLibCssService.Properties.Resources.Thickness)
                    .WithUnit(TypeUnit.Height)
                    .WithCssMinValueValidation(0.0006);
        builder
                    .AddProperty(x => x.InnerRadius)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => SyneLin.WsLibCssService.Properties.Resources.InnerRadius)
                    .WithTooltip(() => SyneLin.WsLibCssService.Properties.Resources.InnerRadius)
                    .WithUnit(TypeUnit.Height)
                    .WithCssMinValueValidation(0.001);
    }
}
