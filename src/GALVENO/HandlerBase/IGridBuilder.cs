/*
 * Model builder extension that creates free, rectangular and circular grids. Each grid is returned
 * as a plain ElementBase rather than as its specific grid type.
 */
using Ci.UI.ViewModel;
using CI.DataModel;
using GALVENO.DataModel.Code;
using GALVENO.DataModel.Infrastructure;
using GALVENO.DataModel.Member;
using GALVENO.DataModel.Model;
using GALVENO.GADrawingEntities;
using CI.GraphicModel;

namespace GALVENO.HandlerBase
{
    public interface IGridBuilder : IModelBuilder
    {
        ElementBase CreateFreeGrid();
        ElementBase CreateRectangularGrid();
        ElementBase CreateCircularGrid();
    }
}
