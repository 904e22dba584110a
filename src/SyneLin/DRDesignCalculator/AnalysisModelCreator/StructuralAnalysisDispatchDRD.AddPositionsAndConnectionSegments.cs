/*
 * Works out, for each 2D outline segment, the positions where load or support influence is added
 * to the analysis model, and builds connection segments where connection lines meet wall vertices.
 * ComputeAddPositions goes through the bearing plates, partially loaded areas and active
 * distributed point supports of drModel. It hands each of them to AssignAbsolutePositions or
 * DispatchStructuralSegments, which all fill one shared dictionary. BuildConnectionSegments tests
 * each connection line segment against every outline and opening vertex of every wall, and passes
 * each hit to BuildConnectionSegment.
 */
namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    using System.Linq;
    using CI.Geometry2D;
    using CI.Geometry3D;
    using System;
    using System.Windows;
    using global::AnalysisModelCreator;
    using SyneLin.DRDesign;
    using System.Collections.Generic;
    using CI.BasicTypes;

    /// <summary>
    /// Generate the analysis model dispatch for DRD
    /// </summary>
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Returns the dictionary filled by the helper calls below, keyed by segment; wall2D is
        /// only passed on to DispatchStructuralSegments.
        /// </summary>
        private IDictionary<ISegment2D, IList<StructuralAnalysisDispatch.AddPosition>>
            ComputeAddPositions(IRegion2D wall2D)
        {
            IDictionary<ISegment2D, IList<StructuralAnalysisDispatch.AddPosition>> addPositions =
                new Dictionary<ISegment2D, IList<StructuralAnalysisDispatch.AddPosition>>();

            foreach (MemberPart2D memberPart2D in drModel.Model.PlanarObjects.OfType<MemberPart2D>())
            {
                if (memberPart2D is BearingPlate2D bearingPlate2D)
                {
                    List<ConnectionLineSegment> lineSegms = new List<ConnectionLineSegment>();
                    List<ConnectionLineSegment> bearingSurfaces = new List<ConnectionLineSegment>();

                    foreach (ConnectionLine2D con in drModel.Model.Lines.OfType<ConnectionLine2D>()
                                 .Where(x =>
                                     x.IsOnGeometry(memberPart2D)))
                    {
                        IDictionary<MemberPart2D, IList<ConnectionLineSegment>> dict = con.LineSegments;
                        // Only connection lines whose segments belong to exactly two parts are
                        // used: the plate itself and one connected part. Lines with any other
                        // count add nothing.
                        if (dict.Count == 2)
                        {
                            KeyValuePair<MemberPart2D, IList<ConnectionLineSegment>> partlyImpairedPart = dict.First(
                                x => x.Key == memberPart2D);

                            KeyValuePair<MemberPart2D, IList<ConnectionLineSegment>> connectedPart =
                                dict.First(x => x.Key != memberPart2D);

                            foreach (var lineSegment in partlyImpairedPart.Value)
                            {
                                // AngleBetween gives a signed angle in degrees; taking % 180 and
                                // then the absolute value folds it into 0..180, so -90 and 90 both
                                // become 90.
                                double vectorAngle = Math.Abs(Vector.AngleBetween(
                                    (Point)lineSegment.Segment.EndPoint - lineSegment.StartPoint,
                                    bearingPlate2D.Direction) % 180);


                                // Keeps segments that run within 88 to 92 degrees of the plate
                                // direction, bounds included, so 91 passes and 93 does not.
                                if (vectorAngle is not (> 92 or < 88))
                                {
                                    // Only the first segment for each OnBarOrPlane value is kept,
                                    // so repeated entries from several connection lines count
                                    // once.
                                    if (!bearingSurfaces.Any(x => x.OnBarOrPlane == lineSegment.OnBarOrPlane))
                                    {
                                        bearingSurfaces.Add(lineSegment);
                                    }
                                }
                            }
                            // The connected part's segments are filtered the same way, but they go
                            // into lineSegms, which later receives the add positions, instead of
                            // into bearingSurfaces.
                            foreach (var lineSegment in connectedPart.Value)
                            {
                                double vectorAngle = Math.Abs(Vector.AngleBetween(
                                    (Point)lineSegment.Segment.EndPoint - lineSegment.StartPoint,
                                    bearingPlate2D.Direction) % 180);


                                if (vectorAngle is not (> 92 or < 88))
                                {
                                    if (!lineSegms.Any(x => x.OnBarOrPlane == lineSegment.OnBarOrPlane))
                                    {
                                        lineSegms.Add(lineSegment);
                                    }
                                }
                            }
                        }
                    }
                    
                    // With no bearing surfaces the length stays 0, and so does maxLength.
                    double length = 0;

                    foreach (var segment in bearingSurfaces)
                    {
                        // Sums the distance from midpoint to end point of each bearing surface;
                        // for example, two surfaces at 0.2 each give 0.4.
                        length = length + (segment.EndPoint - segment.MidPoint).Length;
                    }

                    // One quarter of the summed length, so 0.4 becomes 0.1.
                    var maxLength = length / 4;
                    AssignAbsolutePositions(lineSegms, addPositions, maxLength);
                }
            }

            foreach (var area in drModel.Model.PlanarObjects.OfType<PartiallyLoadedArea2D>())
            {
                // A null result means no segments were found at the area's position, and the area
                // is skipped.
                var segmentsByPart = GeometryHelper.GetSegmentsAtPoint(area.Position, drModel.Model, false);
                if (segmentsByPart is not null)
                {
                    // Half of the load length bounds the spread; for example, 0.3 gives 0.15.
                    double maxLength = area.LoadLength / 2;
                    var vector = area.LoadDirection;
                    DispatchStructuralSegments(segmentsByPart, area.Position, maxLength, vector, wall2D, addPositions);
                }
            }

            foreach (var support in drModel.Model.Supports)
            {
                // The property pattern admits only active DistributedPointSupport2D instances that
                // also have segments at their position; UnitySize then serves as the maximum
                // length.
                if (support is DistributedPointSupport2D { IsActive: true } line2D
                    && GeometryHelper.GetSegmentsAtPoint(line2D.Position, drModel.Model, false) is { } segmentsByPart)
                {
                    double maxLength = line2D.UnitySize;
                    var vector = line2D.ForceDirection;
                    DispatchStructuralSegments(segmentsByPart, line2D.Position, maxLength, vector, wall2D, addPositions);
                }
            }
            
            return addPositions;
        }

        /// <summary>
        /// Returns one entry per match between a connection segment and a wall vertex, so one input
        /// segment can yield several entries or none.
        /// </summary>
        private IList<ConnectionLineSegment> BuildConnectionSegments(IList<ConnectionLineSegment> lineSegms)
        {
            IList<ConnectionLineSegment> returnLines = new List<ConnectionLineSegment>();
            double distance = default;
            foreach (var lineSegment in lineSegms)
            {
                var p1 = (Point)lineSegment.StartPoint;
                // p1dir runs from the start to the underlying segment's end, and p2dir from the
                // start to this segment's own end. Both are handed to BuildConnectionSegment with
                // the start-to-mid length.
                var p1dir = (Point)lineSegment.Segment.EndPoint - lineSegment.StartPoint;

                var p2dir = lineSegment.EndPoint - lineSegment.StartPoint;
                double length = (lineSegment.MidPoint - lineSegment.StartPoint).Length;

                foreach (var wall in drModel.Model.PlanarObjects.OfType<Wall2D>())
                {
                    var start = (Point)wall.Region.Outline.StartPoint;
                    // start holds the start vertex of segment i. It begins at the outline start
                    // and moves to each segment's end after each step.
                    for (int i = 0; i < wall.Region.Outline.Segments.Count; i++)
                    {
                        var segment2D = wall.Region.Outline.Segments[i];
                        // Tests whether the vertex start lies on the connection segment within a
                        // tolerance of 0.0001.
                        if (GeomOperation.IsPointOnSegment(lineSegment.Segment, ref p1, ref start, 0.0001, out distance))
                        {
                            var connectionLineSegment =
                                BuildConnectionSegment(lineSegment, p1dir, length, p2dir.Length, start,
                                    segment2D);
                            // Null results from BuildConnectionSegment are dropped.
                            if (connectionLineSegment is not null)
                            {
                                returnLines.Add(connectionLineSegment);
                            }
                        }

                        start = (Point)segment2D.EndPoint;
                    }

                    foreach (var polyLine2D in wall.Region.Openings)
                    {
                        // Each opening is its own polyline, so start is reset to that opening's
                        // first vertex.
                        start = (Point)polyLine2D.StartPoint;
                        for (int i = 0; i < polyLine2D.Segments.Count; i++)
                        {
                            var segment2D = polyLine2D.Segments[i];
                            if (GeomOperation.IsPointOnSegment(lineSegment.Segment, ref p1, ref start, 0.0001, out distance))
                            {
                                var connectionLineSegment =
                                    BuildConnectionSegment(lineSegment, p1dir, length, p2dir.Length, start, segment2D);
                                if (connectionLineSegment is not null)
                                {
                                    returnLines.Add(connectionLineSegment);
                                }
                            }

                            start = (Point)segment2D.EndPoint;
                        }
                    }
                }
            }

            return returnLines;
        }
    }
}
