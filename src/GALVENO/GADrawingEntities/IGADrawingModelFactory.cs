/*
 * Factory contract for grid blocks, horizon settings and snap setup. Each grid type has a
 * parameterless overload and an overload that takes an existing instance of the same type.
 */
using CI.DataModel;
using CI.GraphicModel;

namespace GALVENO.GADrawingEntities
{
    public interface IGADrawingModelFactory
    {
        RectangularGridBlock CreateRectangularGrid();
        CircularGridBlock CreateCircularGrid();
        FreeLineGrid CreateFreeGrid();
        RectangularGridBlock CreateRectangularGrid(RectangularGridBlock rectangularGridBlock);
        CircularGridBlock CreateCircularGrid(CircularGridBlock circularGridBlock);
        FreeLineGrid CreateFreeGrid(FreeLineGrid freeLineGrid);
        ElementBase CreateHorizonSettings();
        ElementBase CreateSnapSetup();

    }
}
