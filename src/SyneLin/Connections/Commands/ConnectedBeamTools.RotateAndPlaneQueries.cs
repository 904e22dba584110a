/*
 * Rotates a connected beam's plates, internal welds and coordinate system, finds planes
 * perpendicular to the beam's reference line at plate outline points, and finds the nearest plate
 * hit by a ray. Each rotation maps geometry into the beam's local system with `orig`, applies a
 * rotation matrix there, then maps it back with `orig`. The beam LCS is therefore rotated only at
 * the end, after its old orientation has served every conversion. The plane queries build a plane
 * through the given point, intersect it with all plate outline segments, and keep the segment end
 * nearer to or farther from that plane.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using CI;
using CI.Geometry3D;
using SyneLin.Connections.Extensions;
using SyneLin.Connections.Model;
using Plane3D = CI.Geometry3D.Plane3D;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
    public static partial class ConnectedBeamTools
    {
        public static void Rotate(IConnectedBeam beam, double angle)
        {
            // Angles within 1e-10 of zero return at once, so nothing moves and no plate cache is
            // cleared.
            if (angle.IsEqual(0, 1e-10))
                return;

            IMatrix44 orig = beam.LCS;
            Matrix44 rot = new Matrix44();
            // In local coordinates X is the beam's own axis, so `rot` spins geometry about the
            // beam line.
            rot.Rotate(angle, Axis.X);

            // Plates
            foreach (IPlate plate in beam.Plates.Values)
            {
                // Plate geometry
                GeomOperation.TransformToLCS(orig, plate.Region);
                // The rotation is applied between the two conversions so it acts in the beam frame
                // rather than about the global origin.
                GeomOperation.TransformToLCS(rot, plate.Region);
                GeomOperation.TransformToGCS(orig, plate.Region);

                // Plate coordinate system
                plate.LCS.Rotate(-angle, orig.AxisX);
                // The plate axes are turned with -angle about the beam's global X axis, while the
                // plate origin is moved by the same three-step sandwich as the region.
                plate.LCS.Origin = orig.TransformToLCS(plate.LCS.Origin);
                plate.LCS.Origin = rot.TransformToLCS(plate.LCS.Origin);
                plate.LCS.Origin = orig.TransformToGCS(plate.LCS.Origin);

                // Clear cache
                plate.TransformationMatrix(null);
            }

            // Welds
            foreach (IWeld weld in beam.InternalWelds.Values)
            {
                // Both weld lines get the same sandwich, so they stay aligned with the rotated
                // plates.
                GeomOperation.TransformToLCS(orig, weld.Geometry.BaseLine);
                GeomOperation.TransformToLCS(rot, weld.Geometry.BaseLine);
                GeomOperation.TransformToGCS(orig, weld.Geometry.BaseLine);

                GeomOperation.TransformToLCS(orig, weld.Geometry.OppositeLine);
                GeomOperation.TransformToLCS(rot, weld.Geometry.OppositeLine);
                GeomOperation.TransformToGCS(orig, weld.Geometry.OppositeLine);
            }

            // Rotating the beam LCS before the loops would change `orig` and put later conversions
            // in the wrong frame.
            orig.Rotate(-angle, orig.AxisX);
        }


        /// <summary>
        /// Unlike the X-axis overload, this one also rotates the reference line and raises a
        /// property change. `axis` goes through `orig.Transform` to build `rot`, while the plate
        /// and beam systems are rotated about `axis` as given.
        /// </summary>
        public static void Rotate(IConnectedBeam beam, double angle, CI.Geometry3D.Vector3D axis)
        {
            if (angle.IsEqual(0, 1e-10))
                return;

            IMatrix44 orig = beam.LCS;
            CI.Geometry3D.Vector3D dir = orig.Transform(axis);
            Matrix44 rot = new Matrix44();
            rot.Rotate(angle, dir);

            // The reference line moves too, so the plane queries below stay consistent with the
            // rotated plates.
            GeomOperation.TransformToLCS(orig, beam.ReferenceLine);
            GeomOperation.TransformToLCS(rot, beam.ReferenceLine);
            GeomOperation.TransformToGCS(orig, beam.ReferenceLine);

            // Plates
            foreach (IPlate plate in beam.Plates.Values)
            {
                // Plate geometry
                GeomOperation.TransformToLCS(orig, plate.Region);
                GeomOperation.TransformToLCS(rot, plate.Region);
                GeomOperation.TransformToGCS(orig, plate.Region);

                // Plate coordinate system
                plate.LCS.Rotate(-angle, axis);
                plate.LCS.Origin = orig.TransformToLCS(plate.LCS.Origin);
                plate.LCS.Origin = rot.TransformToLCS(plate.LCS.Origin);
                plate.LCS.Origin = orig.TransformToGCS(plate.LCS.Origin);

                // Clear cache
                plate.TransformationMatrix(null);
            }

            // Welds
            foreach (IWeld weld in beam.InternalWelds.Values)
            {
                GeomOperation.TransformToLCS(orig, weld.Geometry.BaseLine);
                GeomOperation.TransformToLCS(rot, weld.Geometry.BaseLine);
                GeomOperation.TransformToGCS(orig, weld.Geometry.BaseLine);

                GeomOperation.TransformToLCS(orig, weld.Geometry.OppositeLine);
                GeomOperation.TransformToLCS(rot, weld.Geometry.OppositeLine);
                GeomOperation.TransformToGCS(orig, weld.Geometry.OppositeLine);
            }

            // The `as` cast makes this overload usable only with `ConnectedBeam` instances; any
            // other type gives null and the call throws.
            orig.Rotate(-angle, axis);
            (beam as ConnectedBeam).OnPropertyChanged();
        }

        /// <summary>
        /// Only outline segments are gathered, in plate order; an empty plate set yields an empty
        /// list.
        /// </summary>
        public static List<ISegment3D> GetAllSegments(IEnumerable<IPlate> plates)
        {
            var list = new List<ISegment3D>();
            foreach (IPlate plate in plates)
            {
                list.AddRange(plate.Region.Outline.Segments);
            }
            return list;
        }

        /// <summary>
        /// Only the first reference segment is used, and it must be a line segment or the cast
        /// throws.
        /// </summary>
        public static Plane3D GetPlaneAtClosestPoint(IConnectedBeam member, Point3D point)
        {
            ILineSegment3D relativeLocationBeamLine =
                (ILineSegment3D)(member.ReferenceLine.Segments[0]);
            var allSegments = GetAllSegments(member.Plates.Values);
            var perpendicularToLineDirection = relativeLocationBeamLine.GetDirection();

            Plane3D planePerpendicularThroughPoint = new Plane3D(point, perpendicularToLineDirection.ToMediaVector());
            ISegment3D perpendicularToLinePlane3D = allSegments.Intersect(planePerpendicularThroughPoint);

            var distFromStart = planePerpendicularThroughPoint.GetDistance(perpendicularToLinePlane3D.StartPoint);
            var distFromEnd = planePerpendicularThroughPoint.GetDistance(perpendicularToLinePlane3D.EndPoint);

            IPoint3D interestingPoint = null;
            // On equal distances the end point wins. For example, distances 0.02 and -0.3 compare
            // as 0.02 < 0.3, so the start point is chosen.
            if (Math.Abs(distFromStart) < Math.Abs(distFromEnd))
                interestingPoint = perpendicularToLinePlane3D.StartPoint;
            else
            {
                interestingPoint = perpendicularToLinePlane3D.EndPoint;
            }

            // The result is parallel to the probe plane, shifted to the chosen outline point.
            return new Plane3D(interestingPoint.ToMediaPoint(), perpendicularToLineDirection.ToMediaVector());
        }

        public static Plane3D GetPlaneAtFurthermostPoint(IConnectedBeam member, Point3D point)
        {
            ILineSegment3D relativeLocationBeamLine =
                (ILineSegment3D)(member.ReferenceLine.Segments[0]);
            var allSegments = GetAllSegments(member.Plates.Values);
            var perpendicularToLineDirection = relativeLocationBeamLine.GetDirection();

            Plane3D planePerpendicularThroughPoint = new Plane3D(point, perpendicularToLineDirection.ToMediaVector());
            // The only differences from the closest-point query are this furthest intersection and
            // the reversed comparison below; ties again go to the end point.
            ISegment3D perpendicularToLinePlane3D = allSegments.IntersectFurthermost(planePerpendicularThroughPoint);

            var distFromStart = planePerpendicularThroughPoint.GetDistance(perpendicularToLinePlane3D.StartPoint);
            var distFromEnd = planePerpendicularThroughPoint.GetDistance(perpendicularToLinePlane3D.EndPoint);

            IPoint3D interestingPoint = null;
            if (Math.Abs(distFromStart) > Math.Abs(distFromEnd))
                interestingPoint = perpendicularToLinePlane3D.StartPoint;
            else
            {
                interestingPoint = perpendicularToLinePlane3D.EndPoint;
            }

            return new Plane3D(interestingPoint.ToMediaPoint(), perpendicularToLineDirection.ToMediaVector());
        }

        public static Plane3D GetClosestIntersectedPlate(System.Windows.Media.Media3D.Point3D pointOnRay,
            System.Windows.Media.Media3D.Vector3D rayDir, IConnectedBeam beam, Plane3D referencePlane,
            out ICollection<IPlate> relatedPlates, bool orientedDirOnly = false)
        {
            var dir = rayDir;
            // The ray is first moved onto `referencePlane`, and every distance is measured from
            // that point.
            var p = referencePlane.GetIntersection(pointOnRay, dir);
            List<(double dist, IPlate plate)> candidates = new List<(double dist, IPlate plate)>();
            foreach (var seg in beam.Plates.Values)
            {
                // Wrap-around plates are never candidates.
                if (seg.CutType == CutType.WrapAround)
                    continue;

                Point3D intersection = seg.PlateOutline.RayIntersection(p, dir);
                // A NaN X coordinate marks a ray that misses this outline.
                if (double.IsNaN(intersection.X))
                {
                    continue;
                }

                // With `orientedDirOnly`, hits behind `p` (negative projection on `dir`) are
                // dropped.
                if (orientedDirOnly && Vector3D.DotProduct(intersection - p, dir) < 0d)
                {
                    continue;
                }

                var dist = (intersection - p).Length;
                candidates.Add((dist, seg));
            }

            // A beam with no hit plate throws instead of returning null.
            if (candidates.Count < 1)
            {
                throw new Exception("Weird behaviour in GetClosestIntersectedPlate - plate not found " +
                                    beam.GuidText);
            }

            // Ascending sort, so index 0 is the nearest plate; the out collection holds only that
            // plate.
            candidates.Sort((candidate1, candidate2) => candidate1.dist.CompareTo(candidate2.dist));
            relatedPlates = new[] { candidates[0].plate };

            // `p` is passed by ref, so the callee may update it.
            return candidates[0].plate.GetLocalRotatedPlane(ref p);
        }
    }
}
