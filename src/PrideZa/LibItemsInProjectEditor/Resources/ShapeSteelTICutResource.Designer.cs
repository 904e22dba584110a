using SyneLin.Common;
using SyneLin.WsLibCssService;
using PrideZa.CssData.Shapes;
using PrideZa.CssShapes.Models;
using PrideZa.LibItemsInProjectEditor.PropertyGridView;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Toolkit.Shapes;
using PrideZa.PropertyGrid.Toolkit.Units;
using PrideZa.PropertyGrid.Toolkit.Validators;
using System.Resources;

namespace PrideZa.LibItemsInProjectEditor.Resources;

internal class ShapeSteelTICutResource : ICssShapeResource<ShapeSteelTICut>
{
    public void Setup(PGBuilder<ShapeSteelTICut> builder)
    {
        builder
            .AddProperty(x => x.MirrorY)
            .WithGroup(SharedCssModelResource.GeneralGroup)
            .WithName(() => SyneLin.WsLibCssService.Properties.Resources.CssMirrorY)
            .WithTooltip(() => SyneLin.WsLibCssService.Properties.Resources.CssMirrorY);

        builder
            .AddProperty(x => x.Height)
            .ShouldBeLowerThan(GetHeightUpperBound, e => SyneLin.WsLibCssService.Properties.Resources.HeightError)
            .WithGroup(SharedCssModelResource.GeometryGroup)
            .WithName(() => SyneLin.WsLibCssService.Properties.Resources.Height)
            .WithTooltip(() => SyneLin.WsLibCssService.Properties.Resources.Height)
            .WithUnit(TypeUnit.Height)
            .WithTestCssSteelDimensions();
    }

    private double GetHeightUpperBound(object model)
    {
        if (model is ICssModelComposed composed && composed.ShapeObj is ShapeSteelTICut cut)
        {
            return cut.Subshape.Height - cut.Subshape.FlangeThickness - cut.Subshape.WebFlangeRadius;
        }

        return 20.001;
    }
}
