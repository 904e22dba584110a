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

internal class ShapeSteelTResource : ICssShapeResource<ShapeSteelT>
{
    public void Setup(PGBuilder<ShapeSteelT> builder)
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
            .AddProperty(x => x.MirrorY)
            .WithGroup(SharedCssModelResource.GeneralGroup)
            .WithName(() => SyneLin.WsLibCssService.Properties.Resources.CssMirrorY)
            .WithTooltip(() => SyneLin.WsLibCssService.Properties.Resources.CssMirrorY);
        builder
            .AddProperty(x => x.FlangeThickness)
            .WithGroup(SharedCssModelResource.GeometryGroup)
            .WithName(() => SyneLin.WsLibCssService.Properties.Resources.FlangeThickness)
            .WithTooltip(() => SyneLin.WsLibCssService.Properties.Resources.FlangeThickness)
            .WithUnit(TypeUnit.Height)
            .WithTestCssSteelDimensions();
        builder
            .AddProperty(x => x.FlangeTaper)
            .ShouldBePositive()
            .WithGroup(SharedCssModelResource.GeometryGroup)
            .WithName(() => SyneLin.WsLibCssService.Properties.Resources.FlangeTaper)
            .WithTooltip(() => SyneLin.WsLibCssService.Properties.Resources.FlangeTaper)
            .WithUnit(TypeUnit.Angle);
        builder
            .AddProperty(x => x.WebThickness)
            .WithGroup(SharedCssModelResource.GeometryGroup)
            .WithName(() => SyneLin.WsLibCssService.Properties.Resources.WebThickness)
            .WithTooltip(() => SyneLin.WsLibCssService.Properties.Resources.WebThickness)
            .WithUnit(TypeUnit.Height)
            .WithTestCssSteelDimensions();
        builder
            .AddProperty(x => x.WebFlangeRadius)
            .ShouldBePositive()
            .WithGroup(SharedCssModelResource.GeometryGroup)
            .WithName(() => SyneLin.WsLibCssService.Properties.Resources.R)
            .WithTooltip(() => SyneLin.WsLibCssService.Properties.Resources.R)
            .WithUnit(TypeUnit.Height);
        builder
            .AddProperty(x => x.EdgeRadius)
            .ShouldBePositive()
            .WithGroup(SharedCssModelResource.GeometryGroup)
            .WithName(() => SyneLin.WsLibCssService.Properties.Resources.R1)
            .WithTooltip(() => SyneLin.WsLibCssService.Properties.Resources.R1)
            .WithUnit(TypeUnit.Height);
    }
}
