/*
 * Turns the outline of a CssSteelShapeIrec into eleven StressPointDataItem entries, each tagged
 * with the caller's component id. Each entry sits at an outline vertex, at a midpoint between
 * vertices, or at a vertex shifted slightly in Y. The single method reads the outline's start
 * point and the end points of segments at fixed indices up to 18. The outline must therefore hold
 * at least nineteen segments, or the indexing throws. Entries are appended with IndexMultiplier 1
 * to 11 in list order, and none is marked as haunch.
 */
using System;
using System.Collections.Generic;
using CI.Geometry2D;
using SyneLin.GcssModeler;

namespace SyneLin.WsLibCssService.Gcss.Service
{

    public partial class GcssFibresFactory
    {
        /// <summary>
        /// Builds and returns a new list on each call and only reads the shape. A null shape or
        /// outline throws on the first coordinate read, before any entry is added.
        /// </summary>
        private static List<StressPointDataItem> CreateFibresForSimpleShape(CssSteelShapeIrec shape, int associatedComponentId)
        {
            List<StressPointDataItem> fibres = new List<StressPointDataItem>();

            // Entries 1 to 4 are Point type at angle 0 and copy an outline vertex unchanged: the
            // start point, then the end points of segments 18, 9 and 8.
            StressPointDataItem topFlange = new StressPointDataItem();
            topFlange.IndexMultiplier = 1;
            topFlange.StressPointType = StressPointType.Point;
            topFlange.X = shape.Outline.StartPoint.X;
            topFlange.Y = shape.Outline.StartPoint.Y;
            topFlange.Angle = 0;
            topFlange.AssociatedComponentId = associatedComponentId;
            topFlange.IsHaunch = false;
            fibres.Add(topFlange);

            StressPointDataItem bottomFlange = new StressPointDataItem();
            bottomFlange.IndexMultiplier = 2;
            bottomFlange.StressPointType = StressPointType.Point;
            bottomFlange.X = shape.Outline.Segments[18].EndPoint.X;
            bottomFlange.Y = shape.Outline.Segments[18].EndPoint.Y;
            bottomFlange.Angle = 0;
            bottomFlange.AssociatedComponentId = associatedComponentId;
            bottomFlange.IsHaunch = false;
            fibres.Add(bottomFlange);

            StressPointDataItem topLeftFlange = new StressPointDataItem();
            topLeftFlange.IndexMultiplier = 3;
            topLeftFlange.StressPointType = StressPointType.Point;
            topLeftFlange.X = shape.Outline.Segments[9].EndPoint.X;
            topLeftFlange.Y = shape.Outline.Segments[9].EndPoint.Y;
            topLeftFlange.Angle = 0;
            topLeftFlange.AssociatedComponentId = associatedComponentId;
            topLeftFlange.IsHaunch = false;
            fibres.Add(topLeftFlange);

            StressPointDataItem bottomLeftFlange = new StressPointDataItem();
            bottomLeftFlange.IndexMultiplier = 4;
            bottomLeftFlange.StressPointType = StressPointType.Point;
            bottomLeftFlange.X = shape.Outline.Segments[8].EndPoint.X;
            bottomLeftFlange.Y = shape.Outline.Segments[8].EndPoint.Y;
            bottomLeftFlange.Angle = 0;
            bottomLeftFlange.AssociatedComponentId = associatedComponentId;
            bottomLeftFlange.IsHaunch = false;
            fibres.Add(bottomLeftFlange);

            // Entries 5, 6 and 11 share an X halfway between the start point and the end of
            // segment 18; with a start X of 0 and that end X of 0.2, X is 0.1. Only Y differs
            // between them, and here it is taken from the end of segment 3.
            StressPointDataItem topRightFlange = new StressPointDataItem();
            topRightFlange.IndexMultiplier = 5;
            topRightFlange.StressPointType = StressPointType.Segment;
            topRightFlange.X = (shape.Outline.StartPoint.X + shape.Outline.Segments[18].EndPoint.X) * 0.5;
            topRightFlange.Y = shape.Outline.Segments[3].EndPoint.Y;
            topRightFlange.Angle = 0;
            topRightFlange.AssociatedComponentId = associatedComponentId;
            topRightFlange.IsHaunch = false;
            fibres.Add(topRightFlange);

            // Same X as entry 5, but Y comes from the end of segment 4 instead of segment 3.
            StressPointDataItem bottomRightFlange = new StressPointDataItem();
            bottomRightFlange.IndexMultiplier = 6;
            bottomRightFlange.StressPointType = StressPointType.Segment;
            bottomRightFlange.X = (shape.Outline.StartPoint.X + shape.Outline.Segments[18].EndPoint.X) * 0.5;
            bottomRightFlange.Y = shape.Outline.Segments[4].EndPoint.Y;
            bottomRightFlange.Angle = 0;
            bottomRightFlange.AssociatedComponentId = associatedComponentId;
            bottomRightFlange.IsHaunch = false;
            fibres.Add(bottomRightFlange);

            // Entries 7 to 10 are Segment type at angle PI/2, and each Y is a vertex Y moved by
            // 0.0005. The shift is downward from the start point and from segment 18's end, and
            // upward from segment 8's end.
            StressPointDataItem web = new StressPointDataItem();
            web.IndexMultiplier = 7;
            web.StressPointType = StressPointType.Segment;
            web.X = shape.Outline.Segments[2].EndPoint.X;
            web.Y = shape.Outline.StartPoint.Y - 0.0005;
            web.Angle = Math.PI / 2;
            web.AssociatedComponentId = associatedComponentId;
            web.IsHaunch = false;
            fibres.Add(web);

            // X comes from the end of segment 15, while Y is 0.0005 below the end of segment 18,
            // the same vertex entry 2 uses.
            StressPointDataItem fibre8 = new StressPointDataItem();
            fibre8.IndexMultiplier = 8;
            fibre8.StressPointType = StressPointType.Segment;
            fibre8.X = shape.Outline.Segments[15].EndPoint.X;
            fibre8.Y = shape.Outline.Segments[18].EndPoint.Y - 0.0005;
            fibre8.Angle = Math.PI / 2;
            fibre8.AssociatedComponentId = associatedComponentId;
            fibre8.IsHaunch = false;
            fibres.Add(fibre8);

            // Entries 9 and 10 share one Y, 0.0005 above the end of segment 8, and differ only in
            // X, taken from the ends of segments 5 and 12.
            StressPointDataItem fibre9 = new StressPointDataItem();
            fibre9.IndexMultiplier = 9;
            fibre9.StressPointType = StressPointType.Segment;
            fibre9.X = shape.Outline.Segments[5].EndPoint.X;
            fibre9.Y = shape.Outline.Segments[8].EndPoint.Y + 0.0005;
            fibre9.Angle = Math.PI / 2;
            fibre9.AssociatedComponentId = associatedComponentId;
            fibre9.IsHaunch = false;
            fibres.Add(fibre9);

            StressPointDataItem fibre10 = new StressPointDataItem();
            fibre10.IndexMultiplier = 10;
            fibre10.StressPointType = StressPointType.Segment;
            fibre10.X = shape.Outline.Segments[12].EndPoint.X;
            fibre10.Y = shape.Outline.Segments[8].EndPoint.Y + 0.0005;
            fibre10.Angle = Math.PI / 2;
            fibre10.AssociatedComponentId = associatedComponentId;
            fibre10.IsHaunch = false;
            fibres.Add(fibre10);

            // The only entry averaged in both axes: X as for entry 5, and Y halfway between the
            // ends of segments 18 and 8. With those Y values at 0.3 and 0.0, Y is 0.15.
            StressPointDataItem fibre11 = new StressPointDataItem();
            fibre11.IndexMultiplier = 11;
            fibre11.StressPointType = StressPointType.Segment;
            fibre11.X = (shape.Outline.StartPoint.X + shape.Outline.Segments[18].EndPoint.X) * 0.5;
            fibre11.Y = (shape.Outline.Segments[18].EndPoint.Y + shape.Outline.Segments[8].EndPoint.Y) * 0.5;
            fibre11.Angle = 0;
            fibre11.AssociatedComponentId = associatedComponentId;
            fibre11.IsHaunch = false;
            fibres.Add(fibre11);

            // The returned list always holds exactly eleven entries, in the order they were added.
            return fibres;
        }
    }
}
