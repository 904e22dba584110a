/*
 * Snap configuration holding a snap filter for objects and a point-on-curve count.
 */
using GALVENO.HandlerBase;
using CI.DataModel;
using CI.GraphicModel;
using GALVENO.UI.Common.Selection;
using GALVENO.GA_Connection.DrawingEntities;

namespace GALVENO.GADrawingEntities
{
    public interface ISnapSetup
    {
        SnapFilter SnapFilterObjects { get; set; }
        int PointOnCurveCount { get; set; }
    }
}
