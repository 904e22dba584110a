/*
 * Builds the stress points of a steel channel section from the vertices of its outline, as part of
 * the partial GcssFibresFactory class. One static method reads the outline's start point and the
 * end points of segments 0, 4, 5, 9 and 10. It adds four corner points, then three vertex points
 * on one vertical line between the start point and segment 4's end. Every point gets the same
 * component identifier, a zero failure strain and a false artificial flag, and indexes run from 1
 * to 7 in insertion order.
 */
using System.Collections.Generic;
using CI.Geometry2D.Shapes.Steel;
using SyneLin.GcssModeler;
using SyneLin.WsLibCssService.Gcss;

namespace SyneLin.WsLibCssService.Gcss.Service
{
    public partial class GcssFibresFactory
    {
        /// <summary>
        /// Creates the points of the ciChannel section.
        /// </summary>
        /// <param name="shape">The section.</param>
        /// <param name="associatedComponentId">The identifier of associated component.</param>
        /// <returns>The stress points.</returns>
        private static List<StressPointDataItem> CreateFibresForSimpleShape(CssSteelChannel shape,
            int associatedComponentId)
        {
            // Points are added in index order, so each point's list position equals its
            // StressPointIndex minus one.
            var result = new List<StressPointDataItem>();

            // create points
            StressPointDataItem stressPointDataItem1 = new StressPointDataItem();
            // Indexes are fixed literals from 1 to 7, so inserting or reordering a point means
            // renumbering every later one.
            stressPointDataItem1.StressPointIndex = 1;
            stressPointDataItem1.StressPointType = StressPointType.StressPointZoneCorner;
            // The first corner comes from the outline's start point. The other corners read
            // segment end points by fixed position, so the outline must hold at least eleven
            // segments or the Segments[10] lookup fails.
            stressPointDataItem1.X = shape.Outline.StartPoint.X;
            stressPointDataItem1.Y = shape.Outline.StartPoint.Y;
            // Every point built here carries zero failure strain and IsArtificialFlag false.
            stressPointDataItem1.FailureStrain = 0;
            stressPointDataItem1.AssociatedComponentId = associatedComponentId;
            stressPointDataItem1.IsArtificialFlag = false;
            result.Add(stressPointDataItem1);

            StressPointDataItem stressPointDataItem01 = new StressPointDataItem();
            stressPointDataItem01.StressPointIndex = 2;
            stressPointDataItem01.StressPointType = StressPointType.StressPointZoneCorner;
            // Segment 0's end point gives the second corner.
            var point01 = shape.Outline.Segments[0].EndPoint;
            stressPointDataItem01.X = point01.X;
            stressPointDataItem01.Y = point01.Y;
            stressPointDataItem01.FailureStrain = 0;
            stressPointDataItem01.AssociatedComponentId = associatedComponentId;
            stressPointDataItem01.IsArtificialFlag = false;
            result.Add(stressPointDataItem01);

            StressPointDataItem stressPointDataItem02 = new StressPointDataItem();
            stressPointDataItem02.StressPointIndex = 3;
            stressPointDataItem02.StressPointType = StressPointType.StressPointZoneCorner;
            // Segments 9 and 10 give the last two corners, so these picks depend on the order in
            // which the channel outline's segments are built.
            var point02 = shape.Outline.Segments[9].EndPoint;
            stressPointDataItem02.X = point02.X;
            stressPointDataItem02.Y = point02.Y;
            stressPointDataItem02.FailureStrain = 0;
            stressPointDataItem02.AssociatedComponentId = associatedComponentId;
            stressPointDataItem02.IsArtificialFlag = false;
            result.Add(stressPointDataItem02);

            StressPointDataItem stressPointDataItem03 = new StressPointDataItem();
            stressPointDataItem03.StressPointIndex = 4;
            stressPointDataItem03.StressPointType = StressPointType.StressPointZoneCorner;
            stressPointDataItem03.X = shape.Outline.Segments[10].EndPoint.X;
            stressPointDataItem03.Y = shape.Outline.Segments[10].EndPoint.Y;
            stressPointDataItem03.FailureStrain = 0;
            stressPointDataItem03.AssociatedComponentId = associatedComponentId;
            stressPointDataItem03.IsArtificialFlag = false;
            result.Add(stressPointDataItem03);

            StressPointDataItem stressPointDataItem1A = new StressPointDataItem();
            stressPointDataItem1A.StressPointIndex = 5;
            // Points 5 to 7 are vertex points that share one X, halfway between the outline's
            // start point and segment 4's end point.
            stressPointDataItem1A.StressPointType = StressPointType.StressPointVertex;
            // For example, with a start X of 0 and a segment 4 end X of 100, X is (0 + 100) * 0.5
            // = 50.
            stressPointDataItem1A.X = (shape.Outline.StartPoint.X +
                                      shape.Outline.Segments[4].EndPoint.X) * 0.5;
            // Point 5 takes its height from segment 5's end point and point 6 from segment 4's, so
            // together they bound the span that point 7 bisects.
            stressPointDataItem1A.Y = shape.Outline.Segments[5].EndPoint.Y;
            stressPointDataItem1A.FailureStrain = 0;
            stressPointDataItem1A.AssociatedComponentId = associatedComponentId;
            stressPointDataItem1A.IsArtificialFlag = false;
            result.Add(stressPointDataItem1A);

            StressPointDataItem stressPointDataItem1B = new StressPointDataItem();
            stressPointDataItem1B.StressPointIndex = 6;
            stressPointDataItem1B.StressPointType = StressPointType.StressPointVertex;
            stressPointDataItem1B.X = (shape.Outline.StartPoint.X +
                                      shape.Outline.Segments[4].EndPoint.X) * 0.5;
            stressPointDataItem1B.Y = shape.Outline.Segments[4].EndPoint.Y;
            stressPointDataItem1B.FailureStrain = 0;
            stressPointDataItem1B.AssociatedComponentId = associatedComponentId;
            stressPointDataItem1B.IsArtificialFlag = false;
            result.Add(stressPointDataItem1B);

            StressPointDataItem stressPointDataItem1C = new StressPointDataItem();
            stressPointDataItem1C.StressPointIndex = 7;
            stressPointDataItem1C.StressPointType = StressPointType.StressPointVertex;
            stressPointDataItem1C.X = (shape.Outline.StartPoint.X +
                                      shape.Outline.Segments[4].EndPoint.X) * 0.5;
            var p9 = shape.Outline.Segments[4].EndPoint.Y;
            var p10 = shape.Outline.Segments[5].EndPoint.Y;
            // Point 7 sits midway between them: with a segment 4 end Y of 10 and a segment 5 end Y
            // of 30, Y is (10 + 30) * 0.5 = 20.
            stressPointDataItem1C.Y = (p9 + p10) * 0.5;
            stressPointDataItem1C.FailureStrain = 0;
            stressPointDataItem1C.AssociatedComponentId = associatedComponentId;
            stressPointDataItem1C.IsArtificialFlag = false;
            result.Add(stressPointDataItem1C);
            // Seven points are returned for every channel, and outline points that coincide still
            // yield separate entries.
            return result;
        }
    }
}
