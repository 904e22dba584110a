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

internal class ShapeSteelBox4LResource : ICssShapeResource<ShapeSteelBox4L>
{
    public void Setup(PGBuilder<ShapeSteelBox4L> builder)
    {
    }
}
