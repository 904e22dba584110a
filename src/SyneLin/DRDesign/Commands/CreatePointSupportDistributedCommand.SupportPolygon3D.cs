/*
 * Builds the footprint of a distributed point support that spreads inward from a supported member
 * edge into a 2D region. The region is split at the edge and reunited, and then a trapezoid is
 * grown from the edge into it. Clipper operations trim the trapezoid's depth, reject it if any of
 * it lies outside the region, and measure how much extra region lies past its far edge. The
 * clipped depth then sets the parallel contact lines, the widths at the near and far edges and the
 * support's 3D shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using ClipperLib;
using Point = System.Windows.Point;
using Point3D = CI.Geometry3D.Point3D;
using Vector = System.Windows.Vector;

namespace SyneLin.DRDesign.Commands
{
    public sealed partial class CreatePointSupportDistributedCommand : DRDesignCommandBase
    {
        /// <summary>
        /// Returns the clipped trapezoid as polygon[0]=left, [1]=right, [2]=far right, [3]=far
        /// left, [4]=left again, and writes DistributedSupportGeometry into pointSupport.Shape. If
        /// part of the trapezoid falls outside the region, it returns null, contactAreas is null
        /// and bottomHeight is 0.
        /// </summary>
        private static IPolygon2D BuildDistributedSupportPolygon(IDRModel3D model, IRegion2D region, DistributedPointSupport3D pointSupport, MemberPartEdgeData edgeData, IPointSupportDistributedParam parameters, IPoint3D normal, double dimension, out IList<Tuple<Point, Point>> contactAreas, out double bottomHeight)
        {
            var state = new SupportBuildState();
            state.Parameters = parameters;
            var origin = new Point2D();
            var offset = dimension;

            // split the region outline and openings at the supported edge
            var regions = new List<IRegion2D>();
            var first = true;
            // Each outline piece from the split becomes its own region, and only the first piece
            // receives the split openings.
            foreach (var outline in SplitAtEdge(region.Outline, offset, true, edgeData.StartPoint, edgeData.EndPoint))
            {
                var part = new Region2D();
                regions.Add(part);
                part.Outline = outline;
                if (first)
                {
                    foreach (var opening in region.Openings)
                    {
                        foreach (var openingPart in SplitAtEdge(opening, offset, false, edgeData.StartPoint, edgeData.EndPoint))
                        {
                            part.Openings.Add(openingPart);
                        }
                    }
                }

                first = false;
            }

            // The union of the split pieces is the clip region for every Clipper operation below.
            var unitedRegion = RegionalOperationHelper.Union(regions, true, null, null);

            var start = edgeData.StartPoint;
            var end = edgeData.EndPoint;
            // For Left or Bottom edges the endpoints are swapped, which reverses edgeDir and so
            // the perpendicular used as the first inward guess.
            if ((edgeData.Side & EdgeSide.Left) != 0 || (edgeData.Side & EdgeSide.Bottom) != 0)
            {
                start = edgeData.EndPoint;
                end = edgeData.StartPoint;
            }

            var edgeDir = end - start;
            var unit = parameters.UnitFactor;
            edgeDir.Normalize();

            // direction pointing into the region
            var inward = edgeDir.Perpendicular() * -1d;
            // Probes 10 scaled units along the first inward guess from the default Point2D; if
            // that probe is not inside the region, the opposite perpendicular is used.
            var testPoint = origin.ToPoint() + inward * unit * 10d;
            if (!region.IsPointInside(ref testPoint, false, 1e-06))
            {
                inward = edgeDir.Perpendicular();
            }

            // The near edge runs 2 scaled units to each side of the default point along the edge
            // direction.
            var left = origin.ToPoint() - edgeDir * unit * 2d;
            var right = origin.ToPoint() + edgeDir * unit * 2d;

            var polygon = new Polygon2D();
            polygon.Add(left);
            polygon.Add(right);
            var length = parameters.Length;
            // The trial depth is |Length| capped at 1000, in scaled units; the far corners flare
            // out by one unit along the edge.
            var depth = unit * Math.Min(1000d, Math.Abs(length));
            polygon.Add(right + inward * depth + unit * edgeDir);
            polygon.Add(left + inward * depth - unit * edgeDir);
            polygon.Add(left);

            var clipper = new ClipperController(5d, 1e+07, true)
            {
                SubjectFillType = PolyFillType.pftNonZero,
                ClipFillType = PolyFillType.pftNonZero
            };
            clipper.AddPolygon(polygon, PolyType.ptSubject);
            clipper.AddRegion(unitedRegion, PolyType.ptClip);
            // The intersection shows where the trial trapezoid actually overlaps the region.
            var clipped = clipper.Intersection();

            // local frame aligned with the edge
            var transform = new Matrix();
            // The rotation turns edgeDir onto the x axis, so a rotated point's Y offset from the
            // reference is its distance across the edge.
            var angle = Vector.AngleBetween(edgeDir, new Vector(1d, 0d));
            var center = origin.ToPoint();
            transform.RotateAt(angle, center.X, center.Y);
            var reference = transform.Transform(origin.ToPoint());

            foreach (var item in clipped)
            {
                foreach (var point in item)
                {
                    var rotated = transform.Transform(point);
                    var dy = rotated.Y - reference.Y;
                    if (!dy.IsZero(0.0001))
                    {
                        // Depth shrinks to the smallest nonzero cross-edge offset of any clipped
                        // vertex; points on the near edge (offset zero) are skipped.
                        depth = Math.Min(depth, dy);
                    }
                }
            }

            polygon = new Polygon2D();
            polygon.Add(left);
            polygon.Add(right);
            // The scale keeps the original flare slope: flare over depth stays 1 / min(1000,
            // |Length|). For example, Length 500 and depth trimmed to 200 gives a flare of 0.4.
            var scale = depth / Math.Min(1000d, Math.Abs(length));
            var farRight = right + inward * depth + scale * edgeDir;
            var farLeft = left + inward * depth - scale * edgeDir;
            polygon.Add(farRight);
            polygon.Add(farLeft);
            polygon.Add(left);

            clipper.Clear();
            clipper.AddPolygon(polygon, PolyType.ptSubject);
            clipper.AddRegion(unitedRegion, PolyType.ptClip);
            // Whatever remains of the trimmed trapezoid after subtracting the region lies outside
            // it.
            clipped = clipper.Difference();

            if (clipped.Any())
            {
                var outside = false;
                foreach (var item in clipped)
                {
                    // Slivers with area up to 1e-6 count as rounding noise, not as overhang.
                    outside |= item.Area > 1e-06;
                }

                if (outside)
                {
                    contactAreas = null;
                    bottomHeight = 0d;
                    return null;
                }
            }

            var bottomPolygon = new Polygon2D();
            bottomPolygon.Add(polygon[3]);
            bottomPolygon.Add(polygon[2]);
            // The band past the far edge is half a spacing plus the dimension deep; it is used to
            // find how far the region continues beyond the trapezoid.
            var extension = parameters.Spacing / 2d + dimension;
            bottomPolygon.Add(polygon[2] + inward * extension);
            bottomPolygon.Add(polygon[3] + inward * extension);
            bottomPolygon.Add(polygon[3]);

            clipper = new ClipperController(5d, 1e+07, true)
            {
                SubjectFillType = PolyFillType.pftNonZero,
                ClipFillType = PolyFillType.pftNonZero
            };
            clipper.AddPolygon(bottomPolygon, PolyType.ptSubject);
            clipper.AddRegion(unitedRegion, PolyType.ptClip);
            clipped = clipper.Intersection();
            reference = transform.Transform(bottomPolygon[0]);

            // If the region splits the band into several pieces, no extension is allowed.
            if (clipped.Count() > 1)
            {
                extension = 0d;
            }
            else
            {
                var touchesStart = false;
                var touchesEnd = false;
                foreach (var item in clipped)
                {
                    foreach (var point in item)
                    {
                        // A single piece counts only if it keeps both far corners, meaning the
                        // region continues across the whole far edge. An empty intersection also
                        // ends with extension 0, because neither flag gets set.
                        if (point.IsEqual(bottomPolygon[0], 1e-05))
                        {
                            touchesStart = true;
                        }

                        if (point.IsEqual(bottomPolygon[1], 1e-05))
                        {
                            touchesEnd = true;
                        }

                        var rotated = transform.Transform(point);
                        var dy = rotated.Y - reference.Y;
                        if (!dy.IsZero(0.0001))
                        {
                            // Extension shrinks to the smallest nonzero offset of the piece's
                            // vertices from the far-left corner.
                            extension = Math.Min(extension, dy);
                        }
                    }
                }

                if (!touchesStart || !touchesEnd)
                {
                    extension = 0d;
                }
            }

            var totalDepth = depth + extension;
            var spacing = parameters.Spacing;
            // Contact lines start at least one spacing in from the edge and are then spaced
            // evenly. For example, dimension 0.1, BearingWidth 0.2 and spacing 0.15 give offsets
            // 0.2, 0.35, 0.5, and so on.
            var firstStep = Math.Max(dimension + parameters.BearingWidth / 2d, spacing);

            contactAreas = new List<Tuple<Point, Point>>();
            for (var i = 0; i < 100; i++)
            {
                var step = inward * (firstStep + spacing * i);
                // The loop stops at the first offset beyond totalDepth minus dimension, or after
                // 100 lines. With totalDepth 0.6 in the example above, the lines at 0.2, 0.35 and
                // 0.5 are kept.
                if (!step.Length.IsLesserOrEqual(totalDepth - dimension, 1e-05))
                {
                    break;
                }

                // Every contact line gets the same end flare, scale, whatever its offset.
                var from = left + step - scale * edgeDir;
                var to = right + step + scale * edgeDir;
                contactAreas.Add(Tuple.Create(from, to));
            }

            var solid = parameters.Solid as SweptSolid3DConstant;
            // Width at the edge is Width, capped by the support solid's depth. The far width may
            // grow to three times Width or to depth plus the start width, but never past the solid
            // depth. For example, Width 0.2, solid depth 0.5 and depth 0.15 give 0.2 and min(0.6,
            // 0.35, 0.5) = 0.35.
            var startWidth = Math.Min(parameters.Width, solid.Depth);
            var scaledWidth = unit * startWidth;
            var scaledDepth = unit * solid.Depth;
            var endWidth = solid.Depth;
            if (startWidth.IsLesser(endWidth, 0.0001))
            {
                endWidth = Math.Min(parameters.Width * 3d, depth + startWidth);
                endWidth = Math.Min(endWidth, solid.Depth);
            }

            // The support group is the first Model3D group that the build state accepts; its swept
            // solids limit the widths when there are several of them.
            var supportGroup = ((IEnumerable<Model3DGroup>)model.Model3D.Groups).FirstOrDefault(state.IsSupportGroup);
            var solids = supportGroup.Children.OfType<SweptSolid3DConstant>();

            if (solids.Count() > 1)
            {
                IList<Tuple<PointInsideRegion2D, SweptSolid3DConstant>> regionSolids = new List<Tuple<PointInsideRegion2D, SweptSolid3DConstant>>();
                foreach (var item in solids)
                {
                    regionSolids.Add(Tuple.Create(new PointInsideRegion2D(item.Region), item));
                }

                var leftDir = farLeft - left;
                var rightDir = farRight - right;
                var leftContacts = new List<Tuple<Point, double>>();
                var rightContacts = new List<Tuple<Point, double>>();
                // nearDepth and farDepth stay at double.MaxValue when no solid contains the
                // relevant corners. In that case the min with Width or the far-width caps decides
                // the result.
                var nearDepth = double.MaxValue;
                var farDepth = double.MaxValue;

                foreach (var item in regionSolids)
                {
                    if (item.Item1.IsPointInside(ref left, 1e-12))
                    {
                        nearDepth = Math.Min(nearDepth, item.Item2.Depth);
                    }

                    if (item.Item1.IsPointInside(ref right, 1e-12))
                    {
                        nearDepth = Math.Min(nearDepth, item.Item2.Depth);
                    }

                    if (item.Item1.IsPointInside(ref farRight, 1e-12))
                    {
                        farDepth = Math.Min(farDepth, item.Item2.Depth);
                    }

                    if (item.Item1.IsPointInside(ref farLeft, 1e-12))
                    {
                        farDepth = Math.Min(farDepth, item.Item2.Depth);
                    }

                    // Each solid's outline is intersected along the left and right sides of the
                    // trapezoid. Every crossing point records the depth of the solid crossed
                    // there.
                    var intersections = GeomOperation.Intersect(left, leftDir, item.Item2.Region.Outline);
                    if (intersections != null && intersections.Count > 0)
                    {
                        for (var i = 0; i < intersections.Count; i++)
                        {
                            var matcher = new LowerEdgePointFilter();
                            matcher.Candidate = intersections[i];
                            // When the filter matches an existing crossing, that entry keeps the
                            // smaller of the two depths instead of getting a duplicate.
                            var existing = leftContacts.Find(matcher.Matches);
                            if (existing != null)
                            {
                                var index = leftContacts.IndexOf(existing);
                                leftContacts[index] = Tuple.Create(existing.Item1, Math.Min(item.Item2.Depth, existing.Item2));
                            }
                            else
                            {
                                leftContacts.Add(Tuple.Create(matcher.Candidate, item.Item2.Depth));
                            }
                        }
                    }

                    intersections = GeomOperation.Intersect(right, rightDir, item.Item2.Region.Outline);
                    if (intersections != null && intersections.Count > 0)
                    {
                        for (var i = 0; i < intersections.Count; i++)
                        {
                            var matcher = new UpperEdgePointFilter();
                            matcher.Candidate = intersections[i];
                            var existing = rightContacts.Find(matcher.Matches);
                            if (existing != null)
                            {
                                var index = rightContacts.IndexOf(existing);
                                rightContacts[index] = Tuple.Create(existing.Item1, Math.Min(item.Item2.Depth, existing.Item2));
                            }
                            else
                            {
                                rightContacts.Add(Tuple.Create(matcher.Candidate, item.Item2.Depth));
                            }
                        }
                    }
                }

                // scaledDepth takes the near depth before it is reduced by farDepth on the next
                // line.
                scaledDepth = unit * nearDepth;
                nearDepth = Math.Min(nearDepth, farDepth);
                startWidth = Math.Min(parameters.Width, nearDepth);
                scaledWidth = unit * startWidth;
                endWidth = farDepth;
                if (startWidth.IsLesser(endWidth, 0.0001))
                {
                    endWidth = Math.Min(parameters.Width * 3d, depth + startWidth);
                    endWidth = Math.Min(endWidth, farDepth);
                }

                // narrow the spread wherever a thinner solid is crossed
                var done = false;
                // Width along a side varies linearly from startWidth (ratio 0) to endWidth (ratio
                // 1). Any crossing where that width exceeds the solid's depth forces an
                // adjustment, and the scan restarts until no crossing is exceeded.
                while (!done)
                {
                    done = true;
                    foreach (var contact in leftContacts)
                    {
                        var toContact = contact.Item1 - left;
                        var ratio = toContact.Length / leftDir.Length;
                        if ((startWidth + (endWidth - startWidth) * ratio).IsGreater(contact.Item2, 1e-05))
                        {
                            if (startWidth.IsGreater(contact.Item2, 1e-05))
                            {
                                startWidth = endWidth = contact.Item2;
                            }
                            else
                            {
                                // Solves endWidth so the line meets the contact depth exactly. For
                                // example, start 0.2, end 0.4 and a contact of 0.25 at ratio 0.5
                                // give (0.25 - 0.1) / 0.5 = 0.3. At ratio 0 the interpolated width
                                // equals startWidth, so the branch above handles that case and
                                // this division is not reached.
                                endWidth = (contact.Item2 - startWidth * (1d - ratio)) / ratio;
                            }

                            done = false;
                            break;
                        }
                    }
                }

                done = false;
                // Applies the same narrowing to the crossings on the right side, starting from the
                // widths the left pass produced.
                while (!done)
                {
                    done = true;
                    foreach (var contact in rightContacts)
                    {
                        var toContact = contact.Item1 - right;
                        var ratio = toContact.Length / rightDir.Length;
                        if ((startWidth + (endWidth - startWidth) * ratio).IsGreater(contact.Item2, 1e-05))
                        {
                            if (startWidth.IsGreater(contact.Item2, 1e-05))
                            {
                                startWidth = endWidth = contact.Item2;
                            }
                            else
                            {
                                endWidth = (contact.Item2 - startWidth * (1d - ratio)) / ratio;
                            }

                            done = false;
                            break;
                        }
                    }
                }
            }

            var endEdge = polygon[3] - polygon[2];
            // The far edge's length multiplied by endWidth gives the endLength handed to the
            // support geometry.
            var endLength = endEdge.Length * endWidth;

            var startPoints = new List<IPoint3D>();
            // The 2D polygon's X and Y become 3D X and Z, and the width is laid symmetrically
            // along Y. This gives a rectangle across the near edge.
            startPoints.Add(new Point3D(polygon[0].X, -startWidth / 2d, polygon[0].Y));
            startPoints.Add(new Point3D(polygon[1].X, -startWidth / 2d, polygon[1].Y));
            startPoints.Add(new Point3D(polygon[1].X, startWidth / 2d, polygon[1].Y));
            startPoints.Add(new Point3D(polygon[0].X, startWidth / 2d, polygon[0].Y));

            var endPoints = new List<IPoint3D>();
            endPoints.Add(new Point3D(polygon[3].X, -endWidth / 2d, polygon[3].Y));
            endPoints.Add(new Point3D(polygon[2].X, -endWidth / 2d, polygon[2].Y));
            endPoints.Add(new Point3D(polygon[2].X, endWidth / 2d, polygon[2].Y));
            endPoints.Add(new Point3D(polygon[3].X, endWidth / 2d, polygon[3].Y));

            // bottomHeight reports the final far-edge width.
            pointSupport.Shape = new DistributedSupportGeometry(scaledWidth, scaledDepth, endLength, startPoints, endPoints);
            bottomHeight = endWidth;
            return polygon;
        }
    }
}
