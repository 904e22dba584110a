/*
 * Adds dimensions for a 2D outline to a Scene2D: diameters for polylines made only of arcs around
 * one centre, radii for arcs, and multi-level dimensions along the four sides of the bounding box.
 * DrawOutlineDimension first walks every polyline. While doing so it draws circle and radius
 * dimensions and collects corner X and Y coordinates into per-side lists, chosen by which half of
 * the bounding box each corner lies in. It then turns each list into a row of points placed 7% of
 * the box size outside one side and passes the rows of that side to AddDimMultiLevel.
 * AddUniqueDoubleToList and DoublesAreNearlyEquals keep those coordinate lists free of
 * near-duplicates.
 */
using CI;
using CI.Common.UnitConverters;
using CI.GiCL2D;
using CI.Geometry2D;
using CI.SceneDrw2D;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using static CI.GiCL2D.Path2D;
using Colors = System.Windows.Media.Colors;

namespace GALVENO.UI.Presentation2D
{
    public static partial class DrawingHelper
    {
        /// <summary>
        /// The shape is only read; the scene is changed solely through AddDimDiameter, AddDimRadius
        /// and AddDimMultiLevel. Every side dimension is positioned from the box returned by
        /// MakeBoundary, which is computed once and shared by all passes.
        /// </summary>
        public static void DrawOutlineDimension(Scene2D scene, Path2D shape)
        {
            // Used for the arc radius dimensions and, further down, for all four multi-level side
            // dimensions; its values pass through PLConverter.
            Scene2D.DimPattern dimPatternRadius = new Scene2D.DimPattern(new Scene2D.Pen(), new Scene2D.FontPattern())
            {
                NumDigit = 1,
                Font = { BackgroundColor = Colors.White },
                Symbol = Scene2D.DimLinearShape.Closedarrowfilled,
                ValueConverter = new PLConverter()
            };

            // Used only for the diameter dimensions of circular polylines; it differs from the
            // radius pattern only in passing values through ThicknessUnitConverter.
            var dimPatternLinear = new Scene2D.DimPattern(new Scene2D.Pen(), new Scene2D.FontPattern())
            {
                NumDigit = 1,
                Font = { BackgroundColor = Colors.White },
                Symbol = Scene2D.DimLinearShape.Closedarrowfilled,
                ValueConverter = new ThicknessUnitConverter()
            };

            // Records radii that already have a diameter dimension, so each distinct radius
            // (within 1e-05) is labelled once across the whole shape. Only the double is compared;
            // the stored circle is not read.
            List<Tuple<double, Circle2D>> circlesAndRadii = new List<Tuple<double, Circle2D>>();
            // Each inner list becomes one level of a side dimension. Inner lists are added by
            // reference, so values appended to them after they are added still reach the drawing
            // passes.
            List<List<double>> aggregatedHorizontalValuesTop = new List<List<double>>();
            List<List<double>> aggregatedHorizontalValuesBottom = new List<List<double>>();
            List<List<double>> aggregatedVerticalValuesRight = new List<List<double>>();
            List<List<double>> aggregatedVerticalValuesLeft = new List<List<double>>();

            var boundary = shape.MakeBoundary();

            List<double> outlineHorizontalValuesTop = new List<double>();
            List<double> outlineVerticalValuesRight = new List<double>();

            // Seeded with both box extremes, so a level only counts as detailed once it holds more
            // than these two values; the drawing passes test Count > 2 for that reason.
            outlineHorizontalValuesTop.Add(boundary.Top);
            outlineHorizontalValuesTop.Add(boundary.Bottom);

            outlineVerticalValuesRight.Add(boundary.Left);
            outlineVerticalValuesRight.Add(boundary.Right);

            aggregatedHorizontalValuesTop.Add(outlineHorizontalValuesTop);

            // This list of X extremes goes into the collection drawn beyond boundary.Bottom, so
            // circle centre X values found later appear on that side.
            aggregatedVerticalValuesLeft.Add(outlineVerticalValuesRight);

            foreach (var polyline in shape)
            {
                var prevPoint = polyline.Begin;
                bool isAllArcSegments = true;
                foreach (var segment in polyline.Segments)
                {
                    if (!(segment is ArcSegment))
                    {
                        isAllArcSegments = false;
                        break;
                    }
                }
                // A polyline whose arcs all share one centre is treated as a circle. Its centre
                // joins the overall-extent levels, it gets at most one diameter dimension, and the
                // corner and radius passes are skipped for it. If the centres differ, it falls
                // through and is handled like any other polyline.
                if (isAllArcSegments)
                {
                    bool isSameCenterForAllSegments = true;
                    bool isCenterCaptured = false;
                    Point center = new Point();
                    double radius = 0;
                    Point prev = prevPoint;
                    foreach (var segment in polyline.Segments)
                    {
                        var arcSegment = segment as ArcSegment;
                        // Each arc is rebuilt from its start point, which is the previous
                        // segment's end (Begin for the first), so prev must advance on every
                        // iteration.
                        var arc = (Circle2D)arcSegment.Arc2D(prev);
                        if (!isCenterCaptured)
                        {
                            center = arc.Center;
                            radius = arc.Radius;
                            isCenterCaptured = true;
                        }
                        prev = arcSegment.End;
                        // The first arc fixes the reference centre and radius. Later arcs only
                        // have their centre compared, within 1e-05, so the circle uses the first
                        // arc's radius.
                        if (!center.IsEqual(arc.Center, 1e-05))
                        {
                            isSameCenterForAllSegments = false;
                            break;
                        }
                    }
                    if(isSameCenterForAllSegments)
                    {
                        Circle2D arc = new Circle2D(center, radius);
                        // Centre coordinates go into the lists shared with the outline levels and
                        // are deduplicated within 0.0001, so aligned circles add one value.
                        AddUniqueDoubleToList(outlineHorizontalValuesTop, center.Y, 0.0001);
                        AddUniqueDoubleToList(outlineVerticalValuesRight, center.X, 0.0001);
                        // Example: two circles of radius 5 and one of radius 8 give two diameter
                        // dimensions; the second radius-5 circle only contributes its centre.
                        if (circlesAndRadii.FirstOrDefault(x => x.Item1.IsEqual(radius, 1e-05)) == null)
                        {
                            
                            var dimension = scene.AddDimDiameter(arc, 30, -0.003, Scene2D.DimAlign.Specialaligned, dimPatternLinear);
                            circlesAndRadii.Add(new Tuple<double, Circle2D>(radius, arc));
                        }
                        continue;
                    }
                }
                
                // Fresh levels for this polyline, one per side, each seeded with the two box
                // extremes before corner values are added.
                List<double> horizontalValuesTop = new List<double>();
                List<double> horizontalValuesBottom = new List<double>();
                List<double> verticalValuesRight = new List<double>();
                List<double> verticalValuesLeft = new List<double>();
                horizontalValuesTop.Add(boundary.Bottom);
                horizontalValuesTop.Add(boundary.Top);
                verticalValuesRight.Add(boundary.Left);
                verticalValuesRight.Add(boundary.Right);
                horizontalValuesBottom.Add(boundary.Bottom);
                horizontalValuesBottom.Add(boundary.Top);
                verticalValuesLeft.Add(boundary.Left);
                verticalValuesLeft.Add(boundary.Right);

                // Corners are assigned to sides by comparing them with this centre: the half of
                // the box a corner lies in decides which level receives its coordinate.
                var boundaryCenter = boundary.Center;
                // A polyline with fewer than three segments is skipped here, and the remaining
                // polylines are still processed.
                if (polyline.Segments.Count<3)
                {
                    continue;
                }
                for(int i=0; i<polyline.Segments.Count; i++)
                {
                    // Segments are treated as a closed loop with wrapping neighbour indices. For
                    // Count = 4, i = 0 gives prev 3, prevPrev 2 and next 1, and i = 3 gives next
                    // 0.
                    int prev = i == 0 ? polyline.Segments.Count - 1 : i - 1;
                    int prevPrev = prev == 0 ? polyline.Segments.Count - 1 : prev - 1;
                    int next = i == polyline.Segments.Count-1 ? 0 : i + 1;

                    var prevPrevSegment = polyline.Segments[prevPrev];
                    var prevSegment = polyline.Segments[prev];
                    var nextSegment = polyline.Segments[next];
                    var segment = polyline.Segments[i];
                    

                    // Checks the corner at the start of this line segment (prevSegment.End). The
                    // incoming direction runs to that corner from the previous arc's middle, or
                    // else from the end of the segment before it. The outgoing direction runs
                    // along this segment. Arc segments never produce corners themselves.
                    bool isTurnRight = false;
                    if (segment is LineSegment)
                    {
                        Point prevPoint2 = prevSegment is ArcSegment ? (prevSegment as ArcSegment).Middle : prevPrevSegment.End;
                        var middle1 = new Vector(prevSegment.End.X - prevPoint2.X, prevSegment.End.Y - prevPoint2.Y);
                        var middle2 = new Vector(segment.End.X - prevSegment.End.X, segment.End.Y - prevSegment.End.Y);
                        // A corner is recorded only when AngleBetweenVectors returns more than 0.3
                        // for the two directions; collinear segments give zero and add nothing.
                        if(GeomTools2D.AngleBetweenVectors(middle1, middle2)>0.3)
                        {
                            isTurnRight = true;
                        }
                    }

                    bool isTurnLeft = false;
                    if (segment is LineSegment)
                    {
                        // Same test at this segment's far end, using the next arc's middle or the
                        // next segment's end. A corner between two line segments is therefore
                        // found twice, once from each side, and AddUniqueDoubleToList drops the
                        // repeat.
                        Point nextPoint2 = nextSegment is ArcSegment ? (nextSegment as ArcSegment).Middle : nextSegment.End;
                        var middle1 = new Vector(segment.End.X - prevSegment.End.X, segment.End.Y - prevSegment.End.Y);
                        var middle2 = new Vector(nextPoint2.X - segment.End.X, nextPoint2.Y - segment.End.Y);
                        if (GeomTools2D.AngleBetweenVectors(middle1, middle2) > 0.3)
                        {
                            isTurnLeft = true;
                        }
                    }
                    if (isTurnLeft|| isTurnRight)
                    {
                        if (isTurnRight)
                        {
                            // Example with box centre (50, 20): a corner at (80, 10) has Y at or
                            // below 20, so X = 80 goes to verticalValuesRight, which is drawn
                            // beyond boundary.Bottom. Its X is above 50, so Y = 10 goes to
                            // horizontalValuesBottom, which is drawn beyond boundary.Right.
                            if (prevSegment.End.Y <= boundaryCenter.Y)
                            {
                                AddUniqueDoubleToList(verticalValuesRight, prevSegment.End.X, 0.0001);
                            }
                            else
                            {
                                AddUniqueDoubleToList(verticalValuesLeft, prevSegment.End.X, 0.0001);
                            }
                            if (prevSegment.End.X <= boundaryCenter.X)
                            {
                                AddUniqueDoubleToList(horizontalValuesTop, prevSegment.End.Y, 0.0001);
                            }
                            else
                            {
                                AddUniqueDoubleToList(horizontalValuesBottom, prevSegment.End.Y, 0.0001);
                            }

                        }
                        if (isTurnLeft)
                        {
                            if (segment.End.Y <= boundaryCenter.Y)
                            {
                                AddUniqueDoubleToList(verticalValuesRight, segment.End.X, 0.0001);
                            }
                            else
                            {
                                AddUniqueDoubleToList(verticalValuesLeft, segment.End.X, 0.0001);
                            }
                            if (segment.End.X <= boundaryCenter.X)
                            {
                                AddUniqueDoubleToList(horizontalValuesTop, segment.End.Y, 0.0001);
                            }
                            else
                            {
                                AddUniqueDoubleToList(horizontalValuesBottom, segment.End.Y, 0.0001);
                            }
                        }
                    }
                }

                // Levels are added even when no corner was found; such levels hold only their two
                // seeds and are filtered out when drawn.
                aggregatedHorizontalValuesBottom.Add(horizontalValuesBottom);
                aggregatedHorizontalValuesTop.Add(horizontalValuesTop);
                // The lower-half X list goes to the Left collection and the upper-half X list to
                // the Right collection; the drawing passes depend on this pairing.
                aggregatedVerticalValuesLeft.Add(verticalValuesRight);
                aggregatedVerticalValuesRight.Add(verticalValuesLeft);
                var startPoint = prevPoint;
                // Sentinel radius that no real arc matches, so the first arc of the polyline
                // always gets a radius dimension.
                double prevRadius = -9e+99;

                // An arc is dimensioned when its radius differs by more than 1e-06 from the last
                // dimensioned arc or its direction differs, so a run of equal arcs turning the
                // same way gets one label. Line segments do not reset this state, so an equal arc
                // after a line is also left unlabelled.
                bool wasPrevClockwise = false;
                foreach (var segment in polyline.Segments)
                {
                    if (segment is ArcSegment)
                    {
                        var arcSegment = segment as ArcSegment;
                        var arcGeometry = (Circle2D)arcSegment.Arc2D(startPoint);
                        bool isArcPathClockwise = arcSegment.Arc2D(startPoint).Clockwise;
                        if (!arcGeometry.Radius.IsEqual(prevRadius, 1e-06) || (wasPrevClockwise != isArcPathClockwise))
                        {
                            var radiusDimension = scene.AddDimRadius(arcGeometry.Center, arcSegment.Middle, -0.003, Scene2D.DimAlign.Specialaligned, dimPatternRadius);
                            prevRadius = arcGeometry.Radius;
                            wasPrevClockwise = isArcPathClockwise;
                        }

                    }
                    // Every segment advances the start point, arc or not, because each arc is
                    // rebuilt from the end of the segment before it.
                    startPoint = segment.End;

                }
            }

            {
                // Bottom side: the overall-extent X level and the lower-half corner X levels
                // become rows of points at boundary.Bottom minus 7% of the box height.
                List<List<Point>> horizontalAggregatedValues = new List<List<Point>>();
                foreach(var horizontalLevel in aggregatedVerticalValuesLeft)
                {
                    List<Point> points = new List<Point>();
                    foreach (var value in horizontalLevel)
                    {
                        points.Add(new Point(value, boundary.Bottom-boundary.Height*0.07));
                    }
                    // Only levels with more than their two seeds are kept; for example, [Left,
                    // Right] alone is dropped and [Left, Right, 35] is kept.
                    if (points.Count > 2)
                    {
                        horizontalAggregatedValues.Add(points);
                    }
                }
                {
                    List<Point> points = new List<Point>();
                    // The plain overall width is always appended as the last level, so this side
                    // is drawn even when no corner level survived.
                    points.Add(new Point(boundary.Left, boundary.Bottom - boundary.Height * 0.07));
                    points.Add(new Point(boundary.Right, boundary.Bottom - boundary.Height * 0.07));
                    horizontalAggregatedValues.Add(points);
                }
                {
                    Point[][] values = new Point[horizontalAggregatedValues.Count][];
                    for (int i = 0; i < horizontalAggregatedValues.Count; i++)
                    {
                        var valuesLevel = horizontalAggregatedValues[i];
                        values[i] = valuesLevel.ToArray();

                    }
                    // This side is drawn with angle 0; the other sides use 180, 270 and 90.
                    scene.AddDimMultiLevel(values, new Point(boundary.Left, boundary.Bottom - boundary.Height * 0.07), -0.010, 0, -0.003, dimPatternRadius);
                }
            }
            {
                List<List<Point>> horizontalAggregatedValues = new List<List<Point>>();
                // Top side: uses only the upper-half corner X levels, placed at boundary.Top plus
                // 7% of the height. Circle centres are absent here because the extent list lives
                // in the other collection.
                foreach (var horizontalLevel in aggregatedVerticalValuesRight)
                {
                    List<Point> points = new List<Point>();
                    foreach (var value in horizontalLevel)
                    {
                        points.Add(new Point(value, boundary.Top+ boundary.Height * 0.07));
                    }
                    if (points.Count > 2)
                    {
                        horizontalAggregatedValues.Add(points);
                    }
                }
                {
                    List<Point> points = new List<Point>();
                    points.Add(new Point(boundary.Left, boundary.Top + boundary.Height * 0.07));
                    points.Add(new Point(boundary.Right, boundary.Top + boundary.Height * 0.07));
                    horizontalAggregatedValues.Add(points);
                }
                // Unlike the bottom side, this side is drawn only when at least one corner level
                // survived besides the appended full-width level.
                if (horizontalAggregatedValues.Count > 1)
                {
                    Point[][] values = new Point[horizontalAggregatedValues.Count][];
                    for (int i = 0; i < horizontalAggregatedValues.Count; i++)
                    {
                        var valuesLevel = horizontalAggregatedValues[i];
                        values[i] = valuesLevel.ToArray();
                    }
                    scene.AddDimMultiLevel(values, new Point(boundary.Left, boundary.Top + boundary.Height * 0.07), -0.010, 180, -0.003, dimPatternRadius);
                }
            }
            {
                
                List<List<Point>> verticalAggregatedValues = new List<List<Point>>();
                // Left side: the overall-extent Y level with circle centre Ys, plus Y levels from
                // corners whose X is at or below the centre, placed at boundary.Left minus 7% of
                // the width.
                foreach (var verticalLevel in aggregatedHorizontalValuesTop)
                {
                    if (verticalLevel.Count > 2)
                    {
                        List<Point> points = new List<Point>();
                        foreach (var value in verticalLevel)
                        {
                            points.Add(new Point(boundary.Left - boundary.Width * 0.07, value));
                        }
                        if (points.Count > 2)
                        {
                            verticalAggregatedValues.Add(points);
                        }
                    }
                }
                {
                    // The full-height level is always appended, so, like the bottom side, this
                    // side is always drawn.
                    List<Point> points = new List<Point>();
                    points.Add(new Point(boundary.Left - boundary.Width * 0.07, boundary.Bottom));
                    points.Add(new Point(boundary.Left - boundary.Width * 0.07, boundary.Top));
                    verticalAggregatedValues.Add(points);
                }
                {
                    Point[][] values = new Point[verticalAggregatedValues.Count][];
                    for (int i = 0; i < verticalAggregatedValues.Count; i++)
                    {
                        var valuesLevel = verticalAggregatedValues[i];
                        values[i] = valuesLevel.ToArray();

                    }

                    scene.AddDimMultiLevel(values, new Point(boundary.Left - boundary.Width * 0.07, boundary.Bottom), -0.010, 270, -0.003, dimPatternRadius);
                }
                
            }
            {

                List<List<Point>> verticalAggregatedValues = new List<List<Point>>();
                // Right side: Y levels from corners whose X is above the centre, placed at
                // boundary.Right plus 7% of the width. It is drawn only if one such level has more
                // than its two seeds.
                foreach (var verticalLevel in aggregatedHorizontalValuesBottom)
                {
                    if (verticalLevel.Count > 2)
                    {
                        List<Point> points = new List<Point>();
                        foreach (var value in verticalLevel)
                        {
                            points.Add(new Point(boundary.Right + boundary.Width * 0.07, value));
                        }
                        if(points.Count>2)
                        {
                            verticalAggregatedValues.Add(points);
                        }
                        
                    }
                }
                {
                    List<Point> points = new List<Point>();
                    points.Add(new Point(boundary.Right + boundary.Width * 0.07, boundary.Bottom));
                    points.Add(new Point(boundary.Right + boundary.Width * 0.07, boundary.Top));
                    verticalAggregatedValues.Add(points);
                }
                if (verticalAggregatedValues.Count > 1)
                {
                    Point[][] values = new Point[verticalAggregatedValues.Count][];
                    for (int i = 0; i < verticalAggregatedValues.Count; i++)
                    {
                        var valuesLevel = verticalAggregatedValues[i];
                        values[i] = valuesLevel.ToArray();
                    }
                    scene.AddDimMultiLevel(values, new Point(boundary.Right + boundary.Width * 0.07, boundary.Bottom), -0.010, 90, -0.003, dimPatternRadius);
                }

            }

        }

        /// <summary>
        /// Linear scan: a value is appended only when no entry lies strictly within tolerance. With
        /// [0, 10] and tolerance 0.0001, 10.00005 is ignored and 10.0002 is added. Values are
        /// appended, not sorted.
        /// </summary>
        private static void AddUniqueDoubleToList(IList<double> lst, double uniqueValue, double tolerance)
        {
            if (!lst.Any(d => DoublesAreNearlyEquals(d, uniqueValue, tolerance)))
            {
                lst.Add(uniqueValue);
            }
        }
        /// <summary>
        /// The comparison is strict, so a difference exactly equal to tolerance counts as
        /// different. The 0.01 default is not relied on here, because AddUniqueDoubleToList always
        /// passes its own tolerance.
        /// </summary>
        private static bool DoublesAreNearlyEquals(double d1, double d2, double tolerance = 0.01)
        {
            return Math.Abs(d1 - d2) < tolerance;
        }
    }
}
