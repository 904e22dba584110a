/*
 * Builds the plan outline of a distributed point support and writes its spreading geometry into
 * the support copy. The column outline and openings are offset by the cover and merged into one
 * membrane region. A trapezoid grows from the toe–heel edge at the support angle and is cut back
 * so it stays inside that membrane; if it still sticks out, the method returns null. It then lays
 * out parallel line segments at the support spacing and works out a start and an end thickness,
 * which are limited by the wall thicknesses when the matched group holds more than one wall. From
 * these it builds the start and end faces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Math;
using ClipperLib;

namespace SyneLin.DRDesign.Commands
{
    public sealed partial class CreatePointSupportDistributedCommand : DRDesignCommandBase
    {
        /// <summary>
        /// Returns the five-point hull (toe, heel, far heel corner, far toe corner, toe again),
        /// with segments holding lines parallel to the toe–heel edge and thickness holding the end
        /// thickness. When the trapezoid cannot fit inside the membrane, it returns null, segments
        /// is null and thickness is 0.
        /// </summary>
        private static IPolygon2D CreateSupportPolygon(IDRModel2D model,
            IRegion2D columnRegion, DistributedPointSupport2D supportCopy,
            MemberPartEdgeData partEdgeData, IPointSupportDistributedParam supportDistributedParamCopy,
            Point2D columnCenter, double cover, out IList<Tuple<Point, Point>> segments, out double thickness)
        {
            // The holder keeps the parameter so that its MatchesGroup method can act as the
            // predicate in the group lookup near the end.
            var holder = new SupportParamHolder();
            holder.Param = supportDistributedParamCopy;
            var offset = cover;

            IList<IRegion2D> regionWithHoles = new List<IRegion2D>();
            bool isFirst = true;
            // Every offset outline becomes its own region, but only the first one receives the
            // offset openings. All the regions are then merged by the union below.
            foreach (var item in OffsetPolyLineWithExtendedParts(columnRegion.Outline, offset, true, partEdgeData.Start, partEdgeData.End))
            {
                var region2D = new Region2D();
                regionWithHoles.Add(region2D);
                region2D.Outline = item;
                if (isFirst)
                {
                    foreach (var pi in columnRegion.Openings)
                    {
                        foreach (var offsetItem in OffsetPolyLineWithExtendedParts(pi, offset, false, partEdgeData.Start, partEdgeData.End)) region2D.Openings.Add(offsetItem);
                    }
                }
                isFirst = false;
            }

            // The merged membrane is the clip region for every clipper operation that follows.
            var membrane = ContourTools.UnionOfMultipleRegions(regionWithHoles, true, null, null);

            var start = partEdgeData.Start;
            var end = partEdgeData.End;
            // For top or bottom edges, start and end are swapped, so the load direction and its
            // perpendicular point the other way.
            if ((partEdgeData.EdgeType & PartEdgeType.Top) > 0 || (partEdgeData.EdgeType & PartEdgeType.Bottom) > 0)
            {
                start = partEdgeData.End;
                end = partEdgeData.Start;
            }

            var loadDirection = end - start;
            var definitionD = supportDistributedParamCopy.Width;
            loadDirection.Normalize();
            // The normal first tries the negated perpendicular. A probe point a tenth of the width
            // from the centre decides whether to flip it, so the normal ends up pointing into the
            // column region.
            var loadDirectionNormal = loadDirection.Perpendicular() * -1;
            var center = (Point)columnCenter;
            var toeTarget = center + loadDirectionNormal * definitionD / 10;
            if (!columnRegion.IsPointInside(ref toeTarget, false, 1e-06))
            {
                loadDirectionNormal = loadDirection.Perpendicular();
            }

            // Toe and heel lie half the width either side of the centre along the edge. For
            // example, a width of 400 puts them 200 before and 200 after the centre.
            var toe = center - loadDirection * definitionD / 2;
            var heel = center + loadDirection * definitionD / 2;

            var hull = new Polygon2D();
            hull.Add(toe);
            hull.Add(heel);

            var angle = supportDistributedParamCopy.Angle;
            // Math.Tan takes radians, and the factor is capped at 1000 so that angles near 90
            // degrees stay finite. A width of 400 at 45 degrees gives a depth of 400.
            var depth = definitionD * Math.Min(1000, Math.Tan(angle));
            // This first probe trapezoid widens by a full width on each side whatever the angle,
            // so it reaches past the real sloped sides.
            hull.Add(heel + loadDirectionNormal * depth + definitionD * loadDirection);
            hull.Add(toe + loadDirectionNormal * depth - definitionD * loadDirection);
            hull.Add(toe);

            var clipper = new ClipperController(5, 1e+07, true)
            {
                SubjectFillType = PolyFillType.pftNonZero,
                ClipFillType = PolyFillType.pftNonZero
            };
            clipper.AddPolygon(hull, PolyType.ptSubject);
            clipper.AddRegion(membrane, PolyType.ptClip);
            // The vertices of this intersection mark where the membrane limits the trapezoid along
            // the normal.
            var membraneHull = clipper.Intersection();

            // rotate so that the edge of the part lies on the x axis
            var rotateCS = Matrix.Identity;
            rotateCS.RotateAt(Vector.AngleBetween(loadDirection, new Vector(1, 0)), center.X, center.Y);
            // The centre is the pivot, so it does not move when rotated. The Y difference from it
            // is therefore the perpendicular distance from the toe–heel line.
            var translation = rotateCS.Transform(center);

            foreach (var polygon in membraneHull)
            {
                foreach (var point in polygon)
                {
                    var newPoint = rotateCS.Transform(point);
                    var distance = Math.Abs(newPoint.Y - translation.Y);
                    // Vertices lying on the toe–heel line are skipped. Depth becomes the smallest
                    // non-zero normal distance and never grows past the tangent-based value.
                    if (!distance.IsZero(0.0001)) depth = Math.Min(depth, distance);
                }
            }

            hull = new Polygon2D();
            hull.Add(toe);
            hull.Add(heel);

            // Dividing by the same capped tangent keeps the sides at the support angle. At 45
            // degrees, a depth of 300 gives 300 of extra length on each side.
            var expand = depth / Math.Min(1000, Math.Tan(angle));
            var heelTarget = heel + loadDirectionNormal * depth + expand * loadDirection;
            var toeEnd = toe + loadDirectionNormal * depth - expand * loadDirection;
            hull.Add(heelTarget);
            hull.Add(toeEnd);
            hull.Add(toe);

            clipper.Clear();
            clipper.AddPolygon(hull, PolyType.ptSubject);
            clipper.AddRegion(membrane, PolyType.ptClip);
            // Whatever is left after subtracting the membrane lies outside it. Any piece larger
            // than 1e-06 in area rejects the support.
            membraneHull = clipper.Difference();

            if (membraneHull.Any())
            {
                var isOutside = false;
                foreach (var polygon in membraneHull)
                {
                    isOutside |= polygon.Area > 1e-06;
                }

                if (isOutside)
                {
                    segments = null;
                    thickness = 0;
                    return null;
                }
            }

            // This rectangle sits on the far edge and reaches half the spacing plus the cover
            // further along the normal. It tests how much extra height the membrane allows there.
            var extendedHull = new Polygon2D();
            extendedHull.Add(hull[3]);
            extendedHull.Add(hull[2]);
            var halfWidth = supportDistributedParamCopy.Distance / 2 + cover;
            extendedHull.Add(hull[2] + loadDirectionNormal * halfWidth);
            extendedHull.Add(hull[3] + loadDirectionNormal * halfWidth);
            extendedHull.Add(hull[3]);

            clipper = new ClipperController(5, 1e+07, true)
            {
                SubjectFillType = PolyFillType.pftNonZero,
                ClipFillType = PolyFillType.pftNonZero
            };
            clipper.AddPolygon(extendedHull, PolyType.ptSubject);
            clipper.AddRegion(membrane, PolyType.ptClip);
            membraneHull = clipper.Intersection();

            // Distances are now measured from the far edge, using its first corner in rotated
            // coordinates.
            translation = rotateCS.Transform(extendedHull[0]);

            // If the intersection breaks into several pieces, no extra height is added.
            if (membraneHull.Count() > 1)
            {
                halfWidth = 0;
            }
            else
            {
                bool top = false, bottom = false;
                foreach (var polygon in membraneHull)
                {
                    foreach (var point in polygon)
                    {
                        if (point.IsEqual(extendedHull[0], 1e-05)) top = true;
                        if (point.IsEqual(extendedHull[1], 1e-05)) bottom = true;

                        var newPoint = rotateCS.Transform(point);
                        var distance = Math.Abs(newPoint.Y - translation.Y);
                        if (!distance.IsZero(0.0001)) halfWidth = Math.Min(halfWidth, distance);
                    }
                }

                // Both far corners must appear among the intersection vertices within 1e-05.
                // Otherwise the rectangle does not rest on the whole far edge and the extra height
                // is dropped.
                if (!top || !bottom)
                {
                    halfWidth = 0;
                }
            }

            var membraneHeight = depth + halfWidth;
            var spacing = supportDistributedParamCopy.Distance;
            // The first line lies at the larger of cover plus half the diameter and the spacing.
            // For example, cover 30, diameter 16 and spacing 100 give lines at 100, 200 and so on.
            // Lines are added while that distance stays below height minus cover, up to at most
            // 100 lines.
            var firstDistance = Math.Max(cover + supportDistributedParamCopy.Diameter / 2, spacing);

            segments = new List<Tuple<Point, Point>>();
            for (int i = 0; i < 100; i++)
            {
                var posVector = loadDirectionNormal * (firstDistance + spacing * i);
                if (!posVector.Length.IsLesser(membraneHeight - cover, 1e-05)) break;

                // Each line is lengthened at both ends by the far-edge expansion, not by the
                // expansion at its own height.
                var t0 = toe + posVector - expand * loadDirection;
                var t1 = heel + posVector + expand * loadDirection;

                segments.Add(Tuple.Create(t0, t1));
            }

            // The single-part thicknesses below come from this member part's Thickness.
            var memberPart = supportDistributedParamCopy.Part as MemberPart2D;
            var startThickness = Math.Min(supportDistributedParamCopy.Thickness, memberPart.Thickness);
            var startArea = definitionD * startThickness;
            var partArea = definitionD * memberPart.Thickness;
            var endThickness = memberPart.Thickness;
            // When the support is at least as thick as the part, start equals part thickness and
            // end becomes the smaller of three times the support thickness and depth plus start,
            // still capped at the part. Otherwise end is simply the part thickness. For example,
            // support 100 and part 250 give start 100 and end 250.
            if (startThickness.IsEqual(endThickness, 0.0001))
            {
                endThickness = Math.Min(supportDistributedParamCopy.Thickness * 3, depth + startThickness);
                endThickness = Math.Min(endThickness, memberPart.Thickness);
            }

            // With more than one wall in the matched group, all thicknesses are worked out again
            // from the walls the trapezoid touches.
            var group = model.Member.Groups.FirstOrDefault(holder.MatchesGroup);
            if (group.Items.OfType<Wall2D>().Count() > 1)
            {
                IList<Tuple<PointInsideRegion2D, Wall2D>> walls = new List<Tuple<PointInsideRegion2D, Wall2D>>();
                foreach (var wall in group.Items.OfType<Wall2D>())
                {
                    walls.Add(Tuple.Create(new PointInsideRegion2D(wall.Region), wall));
                }

                var toeDirection = toeEnd - toe;
                var heelDirection = heelTarget - heel;
                var basicSegments = new List<Tuple<Point, double>>();
                var partSegments = new List<Tuple<Point, double>>();
                // Min collects the thinnest wall holding the toe or heel, and max the thinnest
                // wall holding a far corner. Each stays at double.MaxValue if no wall contains
                // those points.
                var basicFormulaMin = double.MaxValue;
                var basicFormulaMax = double.MaxValue;

                foreach (var cPart in walls)
                {
                    if (cPart.Item1.IsPointInside(ref toe, 1e-12))
                        basicFormulaMin = Math.Min(basicFormulaMin, cPart.Item2.Thickness);

                    if (cPart.Item1.IsPointInside(ref heel, 1e-12))
                        basicFormulaMin = Math.Min(basicFormulaMin, cPart.Item2.Thickness);

                    if (cPart.Item1.IsPointInside(ref heelTarget, 1e-12))
                        basicFormulaMax = Math.Min(basicFormulaMax, cPart.Item2.Thickness);

                    if (cPart.Item1.IsPointInside(ref toeEnd, 1e-12))
                        basicFormulaMax = Math.Min(basicFormulaMax, cPart.Item2.Thickness);

                    // Crossings of the toe side with each wall outline are gathered. A crossing
                    // that the filter matches to an existing entry keeps the smaller thickness,
                    // and any other crossing is added.
                    var testPoints = GeomOperation.GetIntersections(toe, toeDirection, cPart.Item2.Region.Outline);
                    if (testPoints != null && testPoints.Count > 0)
                    {
                        for (var j = 0; j < testPoints.Count; j++)
                        {
                            var filter = new LowerEdgePointFilter();
                            filter.Candidate = testPoints[j];
                            var existing = basicSegments.Find(filter.Matches);
                            if (existing != null)
                            {
                                var index = basicSegments.IndexOf(existing);
                                basicSegments[index] = Tuple.Create(existing.Item1, Math.Min(cPart.Item2.Thickness, existing.Item2));
                            }
                            else
                            {
                                basicSegments.Add(Tuple.Create(filter.Candidate, cPart.Item2.Thickness));
                            }
                        }
                    }

                    // The heel side is handled the same way, with the upper-edge filter and its
                    // own list.
                    testPoints = GeomOperation.GetIntersections(heel, heelDirection, cPart.Item2.Region.Outline);
                    if (testPoints != null && testPoints.Count > 0)
                    {
                        for (var j = 0; j < testPoints.Count; j++)
                        {
                            var filter = new UpperEdgePointFilter();
                            filter.Candidate = testPoints[j];
                            var existing = partSegments.Find(filter.Matches);
                            if (existing != null)
                            {
                                var index = partSegments.IndexOf(existing);
                                partSegments[index] = Tuple.Create(existing.Item1, Math.Min(cPart.Item2.Thickness, existing.Item2));
                            }
                            else
                            {
                                partSegments.Add(Tuple.Create(filter.Candidate, cPart.Item2.Thickness));
                            }
                        }
                    }
                }

                // The part area uses the near-edge wall thickness before it is combined with the
                // far-edge value.
                partArea = definitionD * basicFormulaMin;
                basicFormulaMin = Math.Min(basicFormulaMin, basicFormulaMax);
                startThickness = Math.Min(supportDistributedParamCopy.Thickness, basicFormulaMin);
                startArea = definitionD * startThickness;
                endThickness = basicFormulaMax;
                if (startThickness.IsEqual(endThickness, 0.0001))
                {
                    endThickness = Math.Min(supportDistributedParamCopy.Thickness * 3, depth + startThickness);
                    endThickness = Math.Min(endThickness, basicFormulaMax);
                }

                var done = false;
                // The thickness tapers linearly from start to end along the side. Wherever the
                // taper at a crossing exceeds the wall there, end is lowered so the taper passes
                // exactly through it, or both collapse to the wall if start is already thicker.
                // For example, start 100, end 300 and a 150 wall at ratio 0.5 give end = (150 −
                // 50) / 0.5 = 200. The loop repeats until no crossing is exceeded.
                while (!done)
                {
                    done = true;
                    foreach (var segment in basicSegments)
                    {
                        var ratio = (segment.Item1 - toe).Length / toeDirection.Length;
                        if ((startThickness + (endThickness - startThickness) * ratio).IsGreater(segment.Item2, 1e-05))
                        {
                            if (startThickness.IsGreater(segment.Item2, 1e-05))
                                startThickness = endThickness = segment.Item2;
                            else
                                endThickness = (segment.Item2 - startThickness * (1 - ratio)) / ratio;
                            done = false;
                            break;
                        }
                    }
                }

                done = false;
                // The same tightening is applied against the crossings on the heel side, carrying
                // on from the values the toe pass left.
                while (!done)
                {
                    done = true;
                    foreach (var segment in partSegments)
                    {
                        var ratio = (segment.Item1 - heel).Length / heelDirection.Length;
                        if ((startThickness + (endThickness - startThickness) * ratio).IsGreater(segment.Item2, 1e-05))
                        {
                            if (startThickness.IsGreater(segment.Item2, 1e-05))
                                startThickness = endThickness = segment.Item2;
                            else
                                endThickness = (segment.Item2 - startThickness * (1 - ratio)) / ratio;
                            done = false;
                            break;
                        }
                    }
                }
            }

            // The end area is the length of the far edge times the end thickness.
            var endEdge = hull[3] - hull[2];
            var endArea = endEdge.Length * endThickness;

            // Plan x maps to X and plan y to Z, while thickness is spread evenly about Y = 0. The
            // start face sits on the toe–heel edge and the end face on the far edge.
            var startCoords = new List<IPoint3D>
            {
                new Point3D(hull[0].X, -startThickness / 2, hull[0].Y),
                new Point3D(hull[1].X, -startThickness / 2, hull[1].Y),
                new Point3D(hull[1].X, startThickness / 2, hull[1].Y),
                new Point3D(hull[0].X, startThickness / 2, hull[0].Y),
            };

            var endCoords = new List<IPoint3D>
            {
                new Point3D(hull[3].X, -endThickness / 2, hull[3].Y),
                new Point3D(hull[2].X, -endThickness / 2, hull[2].Y),
                new Point3D(hull[2].X, endThickness / 2, hull[2].Y),
                new Point3D(hull[3].X, endThickness / 2, hull[3].Y),
            };

            // The geometry is stored on the support copy, and the returned thickness is the end
            // thickness.
            supportCopy.Geometry = new DistributedSupportGeometry(startArea, partArea, endArea, startCoords, endCoords);
            thickness = endThickness;
            return hull;
        }
    }
}
