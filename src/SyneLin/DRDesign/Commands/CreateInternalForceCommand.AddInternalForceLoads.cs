// CreateInternalForceCommand.cs
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI;
using CI.Common;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Geometry2D.Extensions;
using GALVENO.StructModel.Loading;
using ClipperLib;
using SyneLin.DRDesign.Data;
using IScriptExecutionContext = SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext;
namespace SyneLin.DRDesign.Commands
{
    public sealed partial class CreateInternalForceCommand : DRDesignCommandBase
    {
        /// <summary>
        /// Turns the normal force N of one internal force into generated line loads on the walls
        /// beside the polyline range from start to end. The range is split wherever a wall outline
        /// vertex projects onto it. Each part gets a constant-intensity load on a line that spans
        /// the nearest wall edges found by TryGetIntersectionPoint.
        /// </summary>
        private static void AddInternalForceLoads(IScriptExecutionContext context, IInternalForceParam parameter, IDRModel2D model, IDRCalcCase2D calcCase, InternalForce force, IPolyLine2D polyline, double start, double end, Model2DGroup group)
        {
            var polylineFilter = new PolylineFilter();
            polylineFilter.Polyline = polyline;
            // Only the normal force N produces loads; a near-zero N, within 1e-9, adds nothing.
            if (!force.N.IsZero(1e-09))
            {
                var regions = model.Member.Parts.OfType<Wall2D>()
                .Select<Wall2D, IRegion2D>(wall => wall.Region).ToList();
                // A non-zero union of all wall regions merges overlapping walls into single
                // outlines, so only outer outline vertices become break points below.
                ClipperController clipper = new ClipperController(5, 10000000.0, true);
                clipper.SubjectFillType = PolyFillType.pftNonZero;
                clipper.ClipFillType = PolyFillType.pftNonZero;
                clipper.AddRegions(regions, PolyType.ptSubject);
                IEnumerable<IRegion2D> mergedRegions = clipper.Union();
                // Positions are lengths along the polyline; start and end are always present, so
                // there is at least one interval.
                List<double> positions = new List<double>();
                positions.Add(start);
                positions.Add(end);
                Region2DCharacteristics characteristics = new Region2DCharacteristics();
                Point startPoint = (Point)polyline.StartPoint;
                // The reference axis is the straight chord from the polyline's start to the end of
                // its last segment, and normal is perpendicular to it.
                Vector direction = (Point)polyline.Segments[polyline.Segments.Count - 1].EndPoint - (Point)polyline.StartPoint;
                Vector normal = direction.Perpendicular();
                Point intersection = default;
                foreach (var region in mergedRegions)
                {
                    foreach (var vertex in region)
                    {
                        // Each merged-region vertex is projected onto the chord along the normal.
                        // Its position is kept only if it lies strictly between start and end,
                        // within a 1e-10 tolerance.
                        if (GeomOperation.IntersectRays(startPoint, direction, vertex, normal, ref intersection, 0.000001) != IntersectionInfo.NoIntersection)
                        {
                            double position = GeomOperation.GetPositionOnPolyLine(polyline, intersection, 0.00001);
                            if (position.IsGreater(start, 1E-10) && position.IsLesser(end, 1E-10))
                            {
                                positions.Add(position);
                            }
                        }
                    }
                }
                // Distinct removes only exactly equal positions; n sorted positions yield n-1
                // consecutive intervals.
                var sortedPositions = positions.Distinct().OrderBy(value => value).ToList();
                for (int i = 0; i <= sortedPositions.Count - 2; i++)
                {
                    var begin = sortedPositions[i];
                    var finish = sortedPositions[i + 1];
                    // The probe positions are nudged 1e-6 inward from each break so they sample
                    // the interval's interior. If either end finds no wall edge, the whole
                    // interval gets no load.
                    if (TryGetIntersectionPoint(context, model, force.N, begin + 0.000001, polyline, mergedRegions, out Point firstPoint))
                    {
                        if (TryGetIntersectionPoint(context, model, force.N, finish - 0.000001, polyline, mergedRegions, out Point secondPoint))
                        {
                            PolyLine2D newPolyline = new PolyLine2D();
                            newPolyline.StartPoint = firstPoint;
                            PolyLine2D segmentLine = newPolyline;
                            segmentLine.Segments.Add(new LineSegment2D(secondPoint));
                            // Intervals whose two wall points coincide, within 1e-5, are skipped.
                            if (!segmentLine.Length.IsZero(0.00001))
                            {
                                polylineFilter.Polyline = segmentLine;
                                // An existing member segment lying on the new segment line is
                                // reused; otherwise a new line is created with that geometry.
                                SolverData line = model.Member.Segments.FirstOrDefault<SolverData>(polylineFilter.IsLineOnPolyline);
                                if (line == (SolverData)null)
                                {
                                    line = (model.Factory as IDRModelFactory2D).CreateLine(context);
                                    (line as Line2D).Geometry = segmentLine;
                                }
                                var load = (model.Factory as IDRModelFactory2D).CreateLineLoad(context, calcCase, group);
                                load.Origin = ItemOrigin.Generated;
                                (load as LineLoadImpulse2D).Line = line as Line2D;
                                load.Direction = LoadDirection.X;
                                load.LoadType = LoadType.Force;
                                load.Projection = LoadProjection.Global;
                                load.Name = parameter.Name;
                                Matrix rotation = Matrix.Identity;
                                // The rotation turns the chord-relative vector by the angle
                                // between the chord and the actual segment, expressing it in
                                // global axes.
                                rotation.Rotate(-Vector.AngleBetween(direction, secondPoint - firstPoint));
                                // Intensity is scaled so the total load on the segment equals N
                                // times the interval length along the polyline. For example, N =
                                // 10, an interval of 2 and a segment of length 4 give an intensity
                                // of 5 and a total of 20.
                                Vector loadVector = new Vector(0, force.N * Math.Abs(finish - begin) / segmentLine.Length);
                                Vector globalVector = rotation.Transform(loadVector);
                                (load as LineLoadImpulse2D).StartImpulse = new LoadImpulse(globalVector.X, globalVector.Y, (double)0);
                                (load as LineLoadImpulse2D).EndImpulse = new LoadImpulse(globalVector.X, globalVector.Y, (double)0);
                                (load as LineLoadImpulse2D).StartPosition = 0;
                                (load as LineLoadImpulse2D).EndPosition = 1d;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds where a ray from the polyline point at position meets the given regions. The ray
        /// points perpendicular to the tangent, on the side set by the sign of forceValue. It
        /// returns the intersection lying nearest along that ray.
        /// </summary>
        private static bool TryGetIntersectionPoint(IScriptExecutionContext context, IDRModel2D model, double forceValue, double position, IPolyLine2D polyline, IEnumerable<IRegion2D> regions, out Point intersectionPoint)
        {
            Point point = default;
            Vector tangent = default;
            bool flag;
            // It fails with a default point when the polyline cannot supply a point or a tangent
            // at this length.
            if (!polyline.GetConnectionPoint(position, ref point) || !polyline.TangentAtLength(position, out tangent))
            {
                intersectionPoint = default(Point);
                flag = false;
            }
            else
            {
                Matrix rotation = Matrix.Identity;
                // Rotating (0, N) by the tangent's angle from the x-axis gives the tangent's
                // left-hand normal for positive N and the right-hand normal for negative N.
                rotation.Rotate(Vector.AngleBetween(new Vector(1, 0), tangent));
                Vector forceVector = new Vector(0.0, forceValue);
                Vector direction = rotation.Transform(forceVector);
                List<IntersectionData> intersections = new Geometry2DExtension().IntersectionWithRegions(regions, ref point, ref direction);
                if (intersections != null)
                {
                    if (intersections.Count > 0)
                    {
                        // The local frame puts its origin at the probe point with +Y along the
                        // ray, so local Y measures distance along the ray.
                        Matrix toLocal = Matrix.Identity;
                        toLocal.Translate(-point.X, -point.Y);
                        toLocal.Rotate(-Vector.AngleBetween(new Vector(0, 1), direction));
                        Point nearestPoint = default;
                        double? nearestY = null;
                        foreach (IntersectionData intersection in intersections)
                        {
                            Point localPoint = toLocal.Transform(intersection.Point);
                            double localY = localPoint.Y;
                            // The smallest local Y wins; on a tie within 1e-10 the earlier
                            // intersection is kept.
                            if (!nearestY.HasValue || localY.IsLesser(nearestY.Value, 1E-10))
                            {
                                nearestY = localY;
                                nearestPoint = intersection.Point;
                            }
                        }
                        intersectionPoint = nearestPoint;
                        flag = nearestY.HasValue;
                        return flag;
                    }
                }
                // It is reached when the intersection list is null or empty.
                intersectionPoint = default(Point);
                flag = false;
            }

            return flag;
        }


        /// <summary>
        /// Returns this model's forces sorted by position, trimmed to the selector range while
        /// keeping one neighbouring entry beyond each matched bound.
        /// </summary>
        private static List<MemberInternalForce> FilterMemberForces(int modelId, ForcesMap forcesMap, ForceSelector startSelector, ForceSelector endSelector)
        {
            var filter = new ForceRangeFilter();
            filter.ModelId = modelId;
            filter.StartSelector = startSelector;
            filter.EndSelector = endSelector;
            // The list is ascending by Position, so index order below is position order.
            var forces = forcesMap.Where<MemberInternalForce>(filter.IsModelIdMatch).OrderBy(force => force.Position).ToList();
            if (filter.StartSelector != null)
            {
                if (!double.IsNaN(filter.StartSelector.Position))
                {
                    MemberInternalForce startForce = forces.Find(filter.MatchesStartValue);
                    // The first start match is used. With the match at index 5, removal starts at
                    // index 3, so entries 0 to 3 go and the entry at index 4, just before the
                    // match, stays. A match at index 0 or 1 removes nothing.
                    for (int i = Math.Max(forces.IndexOf(startForce) - 1, 0) - 1; i >= 0; i--)
                    {
                        forces.RemoveAt(i);
                    }
                }
            }

            if (filter.EndSelector != null)
            {
                if (!double.IsNaN(filter.EndSelector.Position))
                {
                    // The last end match is used, unlike the first match used for the start.
                    MemberInternalForce endForce = forces.LastOrDefault(filter.MatchesEndValue);
                    // With 10 forces and the match at index 6, lastIndex is 7, so entries 8 and 9
                    // are removed and the entry just after the match stays.
                    int lastIndex = Math.Min(forces.IndexOf(endForce) + 1, forces.Count);
                    for (int i = forces.Count - 1; i > lastIndex; i--)
                    {
                        forces.RemoveAt(i);
                    }
                }
            }

            return forces;
        }
    }

}
