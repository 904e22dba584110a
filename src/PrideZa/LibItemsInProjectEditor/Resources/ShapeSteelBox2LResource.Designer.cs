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

internal class ShapeSteelBox2LResource : ICssShapeResource<ShapeSteelBox2L>
{
    public void Setup(PGBuilder<ShapeSteelBox2L> builder)
    {
    }
}
