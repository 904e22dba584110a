using SyneLin.Common;
using SyneLin.WsLibCssService;
using PrideZa.LibItemsInProjectEditor.PropertyGridView;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Toolkit.Shapes;
using PrideZa.PropertyGrid.Toolkit.Units;
using PrideZa.PropertyGrid.Toolkit.Validators;
using System.Resources;
using PrideZa.CssData.Shapes;

namespace PrideZa.LibItemsInProjectEditor.Resources;

internal class ShapeSteelBox2UResource : ICssShapeResource<ShapeSteelBox2U>
{
    public void Setup(PGBuilder<ShapeSteelBox2U> builder)
    {
    }
}
