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

internal class ShapeSteelRoundResource : ICssShapeResource<ShapeSteelRound>
{
    private const double _minDiameter = 0.006;
    public void Setup(PGBuilder<ShapeSteelRound> builder)
    {
        var unitType = new UnitData()
        {
            Type = TypeUnit.Height,
        };
        builder
            .AddProperty(x => x.Diameter)
            .WithGroup(SharedCssModelResource.GeometryGroup)
            .WithName(() => SyneLin.WsLibCssService.Properties.Resources.Diameter)
            .WithTooltip(() => SyneLin.WsLibCssService.Properties.Resources.Diameter)
            .WithUnit(TypeUnit.Height)
            .ShouldBeHigherThan(_ => _minDiameter, e => string.Format(SyneLin.WsLibCssService.Properties.Resources.ValueGreaterThan, e, $"{_minDiameter / unitType.Koef} {unitType.ShortCut}"), shouldNotBeEqual: false)
            .WithTestCssSteelDimensions();
        builder
            .AddProperty(x => x.DiscretisationAngle)
            .ShouldBePositive()
            .WithGroup(SharedCssModelResource.GeometryGroup)
            .WithName(() => SyneLin.WsLibCssService.Properties.Resources.DiscretisationAngle)
            .WithTooltip(() => SyneLin.WsLibCssService.Properties.Resources.DiscretisationAngle)
            .WithUnit(TypeUnit.Angle);

    }
}
