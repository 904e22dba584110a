/*
 * Gives CSS model resources a shared base whose one helper sorts a shape by source. The eight
 * listed steel box, welded and Gcss shape types are Custom, and every other shape is Both.
 */
using PrideZa.CssData.Shapes;
using PrideZa.CssShapes.Models;
using PrideZa.LibItemsInProjectEditor.Controls;

namespace PrideZa.LibItemsInProjectEditor.Resources
{
    internal abstract class AbstractCssModelResource<T> where T : ICssModel
    {

        protected static CssShapeSource GetCssShapeSource(ICssShape shape)
        {
            // A null shape matches none of the type arms, so it also yields Both.
            return shape switch
            {
                ShapeSteelBoxDelta => CssShapeSource.Custom,
                ShapeSteelBoxFl => CssShapeSource.Custom,
                ShapeSteelBoxTriangle => CssShapeSource.Custom,
                ShapeSteelBoxWeb => CssShapeSource.Custom,
                ShapeSteelWeldedIAsym => CssShapeSource.Custom,
                ShapeSteelWeldedI => CssShapeSource.Custom,
                ShapeSteelWeldedT => CssShapeSource.Custom,
                ShapeSteelGcss => CssShapeSource.Custom,
                _ => CssShapeSource.Both
            };
        }
    }
}
