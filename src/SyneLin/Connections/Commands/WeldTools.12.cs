/*
 * Decides which side a fillet weld lies on relative to a beam, moves weld lines along with a beam,
 * tests whether two welded plates are parallel, and finds the plate edge that holds a given
 * segment. SetWeldPosition brings the weld's second line into the beam's local frame. The sign of
 * a 2D dot product there then chooses between Fillet and FilletRear. MoveBeamWelds gathers the
 * welds of the beam's plates and of its connection point, then translates one or both lines of
 * each. TryFindNearestEdge searches the plate outline before its openings.
 */
using System;
using System.Linq;
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System.Windows;
using System.Windows.Media;
using MediaPoint3D = System.Windows.Media.Media3D.Point3D;
using MediaVector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
    public static partial class WeldTools
    {
        public static void SetWeldPosition(this IWeld weld, IConnectedBeam referenceBeam)
        {
            // A null reference beam leaves the weld unchanged.
            if (referenceBeam is null)
                return;

            // Only welds with a Fillet or FilletRear flag are handled. The branches below replace
            // the whole type with exactly one of these two values.
            if (!weld.WeldType.HasFlag(WeldTypeCode.Fillet) && !weld.WeldType.HasFlag(WeldTypeCode.FilletRear))
                return;

            // Only the first segment of the second line is used.
            MediaPoint3D weldStart = weld.Geometry.SecondLine.GetSegment(0).StartPoint.ToMediaPoint();
            MediaPoint3D weldEnd = weld.Geometry.SecondLine.GetSegment(0).EndPoint.ToMediaPoint();

            // From here on only X and Y in the beam's local frame count, so the local Z offset is
            // ignored.
            MediaPoint3D beamStartProjection = referenceBeam.LocalTransform.Transform(weldStart);
            MediaPoint3D beamEndProjection = referenceBeam.LocalTransform.Transform(weldEnd);
            MediaPoint3D weldMidPoint = MathTools.GetMidPoint(ref beamStartProjection, ref beamEndProjection);

            Vector p1ToP2Vec = new Vector(beamEndProjection.X - beamStartProjection.X, beamEndProjection.Y - beamStartProjection.Y);
            // The segment direction is rotated by -90 degrees. For example, direction (1,0) gives
            // the normal (0,-1).
            Vector vectorNormalProjection = new Vector(p1ToP2Vec.Y, -p1ToP2Vec.X);
            // The vector from the local origin to the weld midpoint tells which side of the weld
            // line the beam lies on.
            Vector beamDirection = new Vector(weldMidPoint.X, weldMidPoint.Y);

            // The length is taken before normalizing, so a midpoint at the local origin can still
            // be detected.
            double beamToWeldVecProjection = beamDirection.Length;
            beamDirection.Normalize();
            // This is a dot product. For a weld from (0,1) to (1,1), the normal is (0,-1) and the
            // midpoint direction is about (0.45,0.89), so the product is about -0.89.
            double vecsMultiplication = Vector.Multiply(beamDirection, vectorNormalProjection);

            // If the midpoint sits at the origin or lies along the weld line, the side is
            // undecided. The beam's transformed global Y axis is used as the direction instead.
            if (beamToWeldVecProjection.IsZero(1.0e-6) || vecsMultiplication.IsZero(1.0e-6))
            {
                MediaVector3D beamDirectionIndent = referenceBeam.LocalTransform.Transform(ConnectedBeamTools.GlobalAxisY);
                beamDirection = new Vector(beamDirectionIndent.X, beamDirectionIndent.Y);

                beamDirection.Normalize();
                vecsMultiplication = Vector.Multiply(beamDirection, vectorNormalProjection);
            }

            // A beam that is moved down flips the side.
            if (referenceBeam.IsMovedDown)
                vecsMultiplication *= -1;

            // A mirrored beam always takes the else branch, whatever the sign.
            if (vecsMultiplication.IsGreater(0, 1.0e-10) && !referenceBeam.IsMirrored)
            {
                // A plain FilletRear stays as it is; any other fillet type becomes Fillet.
                if (weld.WeldType == WeldTypeCode.FilletRear)
                    weld.WeldType = WeldTypeCode.FilletRear;
                else
                    weld.WeldType = WeldTypeCode.Fillet;
            }
            else
            {
                // The type swaps: a plain FilletRear becomes Fillet, and any other fillet type
                // becomes FilletRear.
                if (weld.WeldType == WeldTypeCode.FilletRear)
                    weld.WeldType = WeldTypeCode.Fillet;
                else
                    weld.WeldType = WeldTypeCode.FilletRear;
            }
        }

        public static void MoveBeamWelds(IConnectedBeam beam, Vector3D vector, bool moveOnlyBeamWeldLine)
        {
            var beamPlates = beam.GetBeamPlates();

            // Distinct removes welds shared between plates. Union also drops connection point
            // welds that were already listed.
            foreach (var beamWeld in beamPlates.SelectMany(plateWelds => plateWelds.Value.Welds).Distinct().Union(beam.ConnectionPoint.Welds))
            {
                if (moveOnlyBeamWeldLine)
                {
                    // If the weld's first part is one of the beam's plates, its first line is on
                    // the beam side. Otherwise the second line is.
                    if (beam.GetBeamPlates().Values.Contains(beamWeld.ConnectedParts[0] as IPlate))
                    {
                        beamWeld.Geometry.FirstLine.Translate(vector);
                    }
                    else
                    {
                        beamWeld.Geometry.SecondLine.Translate(vector);
                    }
                }
                else
                {
                    // Both lines are moved, so the weld shifts as a whole.
                    beamWeld.Geometry.FirstLine.Translate(vector);
                    beamWeld.Geometry.SecondLine.Translate(vector);
                }
            }
        }

        /// <summary>
        /// Gets a flag whether the connected parts of the specified weld are parallel.
        /// </summary>
        /// <param name="weld">The weld for which the flag is determined.</param>
        /// <returns>true, if the connected parts of the specified weld are parallel; otherwise false.</returns>
        public static bool AreConnectedPartsParallel(this IWeld weld)
        {
            // Both connected parts must be plates; a non-plate part becomes null here.
            var plate0 = weld.ConnectedParts[0] as IPlate;
            var plate1 = weld.ConnectedParts[1] as IPlate;

            // The absolute value makes normals pointing in opposite directions count as parallel,
            // since a dot product of -1 also gives 1.
            var angleByProductNormalized = Math.Abs(plate0.Plane.Normal
                .ScalarProduct(plate1.Plane.Normal));
            return angleByProductNormalized.NearlyEquals(1.0, GapTolerance);
        }

        /// <summary>
        /// Looks for an edge of the plate outline or of its openings on which both end points of the specified segment lie.
        /// </summary>
        /// <param name="plate">The plate.</param>
        /// <param name="weldPlane">The segment whose end points are looked up.</param>
        /// <param name="p0Closer">true, if the start point of the segment lies before its end point on the found edge.</param>
        /// <param name="p0Projections">The outline of the plate.</param>
        /// <param name="bothProjectionsIntersected">false, if the edge was found on an opening of the plate.</param>
        /// <returns>true, if such an edge was found; otherwise false.</returns>
        private static bool TryFindNearestEdge(IPlate plate, ISegment3D weldPlane, out bool p0Closer,
            out IPolyLine3D p0Projections, out bool bothProjectionsIntersected)
        {
            // Outline edges are checked first, so they win over opening edges.
            foreach (var hull in plate.Region.Outline.ToSegments())
            {
                double p0Dist = 0.0;
                double p1Dist = 0.0;
                // Both end points must lie on the same segment within 0.0005. The returned
                // positions along that segment then decide which point comes first.
                if (hull.Intersect(weldPlane.StartPoint, ref p0Dist, 0.0005, 0.0005, false) && hull.Intersect(weldPlane.EndPoint, ref p1Dist, 0.0005, 0.0005, false))
                {
                    p0Closer = p0Dist < p1Dist;
                    p0Projections = plate.Region.Outline;
                    bothProjectionsIntersected = true;
                    return true;
                }
            }

            foreach (var edgePoly in plate.Region.Openings)
            {
                foreach (var contour in edgePoly.ToSegments())
                {
                    double p0Dist = 0.0;
                    double p1Dist = 0.0;
                    if (contour.Intersect(weldPlane.StartPoint, ref p0Dist, 0.0005, 0.0005, false) && contour.Intersect(weldPlane.EndPoint, ref p1Dist, 0.0005, 0.0005, false))
                    {
                        p0Closer = p0Dist < p1Dist;
                        p0Projections = plate.Region.Outline;
                        bothProjectionsIntersected = false;
                        return true;
                    }
                }
            }

            // When no edge holds both points, the out values fall back to the outline with the
            // start point first.
            p0Closer = true;
            p0Projections = plate.Region.Outline;
            bothProjectionsIntersected = true;
            return false;
        }
    }
}
