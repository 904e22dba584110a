/*
 * Reshapes the corner points of two weld cut planes when neither plane starts on a plate. The
 * shift turns both point sets a quarter turn and carries them toward a plate outline edge that
 * runs parallel to the weld, offset by half the plate thickness. The plate outline is read in the
 * plate's local system to test whether each plane's first point lies on it. An edge is picked by
 * comparing directions with the weld's first segment. Both point lists are then rebuilt in place
 * through a rotated copy of the given matrix, so callers see the result only through the lists
 * they passed in, which must each hold at least five points.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using SyneLin.OpenModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SyneLin.Connections.Utils2D;

namespace SyneLin.Connections.Commands
{
    /// <summary>
    /// Offers commands for weld creation
    /// </summary>
    public static partial class WeldTools
    {
        #region Methods
        /// <summary>
        /// Leaves the lists unchanged when largerMaterialFyDetection is set, when no listed plate
        /// type matches, when the plate profile reports CrossSectionExcl, when either plane's first
        /// point lies on the plate, or when no outline edge qualifies.
        /// </summary>
        private static void RealignWeldPoints(IWeld weld, bool largerMaterialFyDetection, IPlate plate, IPlate connectedPlate, Matrix44 matrix44,
            System.Windows.Media.Media3D.Vector3D zAxis, IList<IPoint3D> planePoints, IList<IPoint3D> connectedPlanePoints, double rotationDirection, double rotation)
        {
            if (!largerMaterialFyDetection)
            {
                // Any of the listed types on the main plate is enough, while the connected plate
                // can qualify the pair only as a stiffener or continuity plate.
                if (plate.PartType == ConnectionPartType.Plate || plate.PartType == ConnectionPartType.WashPlate
                   || plate.PartType == ConnectionPartType.EndPlate || plate.PartType == ConnectionPartType.ContinuityPlate
                   || plate.PartType == ConnectionPartType.AnchorPlate || plate.PartType == ConnectionPartType.StiffenerPlate
                   || connectedPlate.PartType == ConnectionPartType.StiffenerPlate || connectedPlate.PartType == ConnectionPartType.ContinuityPlate)
                {
                    // A plate without a profile skips this check and goes straight to the
                    // containment test.
                    if (plate.Profile != null)
                    {
                        // corrupt model
                        if (plate.Profile.CrossSectionExcl())
                        {
                            return;
                        }
                    }

                    // Only the first point of each plane is tested, reduced to X and Y in the
                    // plate's local system so it matches the outline polygon read in that same
                    // system below.
                    var firstPoint = plate.LCS.ToLocal(planePoints[0]);
                    Point firstLocal = new Point(firstPoint.X, firstPoint.Y);
                    var secondPoint = plate.LCS.ToLocal(connectedPlanePoints[0]);
                    Point secondLocal = new Point(secondPoint.X, secondPoint.Y);
                    IRegion2D plateRegion = new Region2D(plate.LCS.ToLocal(plate.OuterShape.GetPolygon()));
                    // The tolerance is a fifth of the connected plate's thickness, so for a Tdim
                    // of 10 it is 2.
                    if (!plateRegion.Contains(ref firstLocal, false, connectedPlate.Tdim * 0.2))
                    {
                        // Realignment goes on only when both first points fall outside the plate
                        // region.
                        if (!plateRegion.Contains(ref secondLocal, false, connectedPlate.Tdim * 0.2))
                        {
                            ISegment3D toMoveSegment = null;
                            double distanceToFloorFirst = -1.0;
                            double distanceToFloorSecond = -1.0;
                            // Large starting value so the first matching edge always replaces it;
                            // later edges replace it only with a strictly smaller value, so ties
                            // keep the earlier edge.
                            double distFloor = 9e+99;

                            // Only the weld's first segment sets the reference direction; First
                            // throws if the polyline has no segments.
                            var weldSegment = weld.Line.PolyLine.Segments.First();
                            StraightLine weldLine = new StraightLine(weldSegment.StartPoint, weldSegment.EndPoint);
                            foreach (var segment in plate.OuterShape.GetPolygon().Segments)
                            {
                                StraightLine segmentLine = new StraightLine(segment.StartPoint, segment.EndPoint);
                                // Only outline edges whose direction equals the weld direction
                                // within FineTolerance are candidates.
                                if (weldLine.Direction.EqualsTo(segmentLine.Direction, FineTolerance))
                                {
                                    // Both weld ends are shifted by the edge direction, projected
                                    // onto the edge line, and then located on the edge as
                                    // parameters within GapTolerance.
                                    System.Windows.Media.Media3D.Point3D from = GeomOperation.ProjectToLine(weldSegment.StartPoint.ToMediaPoint() + segmentLine.Direction, ref segmentLine);
                                    System.Windows.Media.Media3D.Point3D to = GeomOperation.ProjectToLine(weldSegment.EndPoint.ToMediaPoint() + segmentLine.Direction, ref segmentLine);
                                    double tIntersectionFirst = -1.0;
                                    double tIntersectionSecond = -1.0;
                                    bool intersectionFirst = segment.FindParameterOfPoint(from.ToIPoint3D(), out tIntersectionFirst, GapTolerance, 0.005, true);
                                    bool intersectionSecond = segment.FindParameterOfPoint(to.ToIPoint3D(), out tIntersectionSecond, GapTolerance, 0.005, true);
                                    // An edge is kept only when both projected weld ends resolve
                                    // to parameters on it.
                                    if (intersectionFirst && intersectionSecond)
                                    {
                                        var point = segment.StartPoint.ToMediaPoint();
                                        // Candidates are ranked by the value
                                        // EvaluateNormalizedParameter gives for the edge's start
                                        // point against the weld line, and the smallest wins.
                                        double distance = weldLine.EvaluateNormalizedParameter(ref point);
                                        if (distance < distFloor)
                                        {
                                            distFloor = distance;
                                            distanceToFloorFirst = tIntersectionFirst;
                                            distanceToFloorSecond = tIntersectionSecond;
                                            toMoveSegment = segment;
                                        }
                                    }
                                }
                            }

                            if (toMoveSegment != null)
                            {
                                IPoint3D firstPlanePt = null;
                                IPoint3D secondPlanePt = null;
                                // The stored parameters are turned back into points on the chosen
                                // edge.
                                bool contains = toMoveSegment.ContainsParameter(distanceToFloorFirst, out firstPlanePt);
                                bool contains2 = toMoveSegment.ContainsParameter(distanceToFloorSecond, out secondPlanePt);
                                var cutLine = matrix44.Transform(zAxis);

                                // Half the plate thickness, signed against the transformed zAxis:
                                // for a Tdim of 20 and a positive Z component this gives -10,
                                // otherwise +10.
                                double size = cutLine.Z > 0 ? -plate.Tdim * 0.5 : plate.Tdim * 0.5;

                                // The offset is added to Z in the matrix frame and then mapped
                                // back, so the edge point moves along that frame's Z axis rather
                                // than global Z.
                                var planePoint1 = matrix44.Transform(firstPlanePt);
                                planePoint1.Z += size;
                                firstPlanePt = matrix44.InvertedTransform(planePoint1);

                                var planePoint2 = matrix44.Transform(secondPlanePt);
                                planePoint2.Z += size;
                                secondPlanePt = matrix44.InvertedTransform(planePoint2);

                                // All five points of both planes are taken into the matrix frame
                                // before any of them is overwritten below.
                                var newPlanePoints = matrix44.Transform(planePoints[0]);
                                var newPlanePoints1 = matrix44.Transform(planePoints[1]);
                                var newPlanePoints4 = matrix44.Transform(planePoints[4]);
                                var newPlanePoints2 = matrix44.Transform(planePoints[2]);
                                var newPlanePoints3 = matrix44.Transform(planePoints[3]);

                                var newConnectedPlanePoints = matrix44.Transform(connectedPlanePoints[0]);
                                var newConnectedPlanePoints1 = matrix44.Transform(connectedPlanePoints[1]);
                                var newConnectedPlanePoints4 = matrix44.Transform(connectedPlanePoints[4]);
                                var newConnectedPlanePoints2 = matrix44.Transform(connectedPlanePoints[2]);
                                var newConnectedPlanePoints3 = matrix44.Transform(connectedPlanePoints[3]);

                                Matrix44 newMatrix44 = new Matrix44(matrix44);
                                // A quarter turn signed by rotationDirection: with
                                // rotationDirection 1, a rotation of -1 rad gives +π/2, and a
                                // rotation of 1 rad gives -π/2; a rotation above π also gives
                                // +π/2.
                                double angle = -Math.PI * 0.5 * rotationDirection;
                                if ((rotation < 0 && rotation > -Math.PI) || (rotation > 0 && rotation > Math.PI))
                                {
                                    angle = Math.PI * 0.5 * rotationDirection;
                                }
                                // The turn is made about the X axis of the matrix frame, applied
                                // to newMatrix44 only.
                                Vector3D x = matrix44.Transform(new Vector3D(1, 0, 0));
                                newMatrix44.Rotate(angle, x);

                                // Vector from the original first plane point to the offset edge
                                // point; it has to be built before planePoints[0] is reassigned
                                // below.
                                var zAxisOriginal = new System.Windows.Media.Media3D.Vector3D(
                                    firstPlanePt.X - planePoints[0].X,
                                    firstPlanePt.Y - planePoints[0].Y,
                                    firstPlanePt.Z - planePoints[0].Z);

                                // Each point goes back through the rotated matrix, which turns it
                                // a quarter turn, and is then shifted by the same vector, so the
                                // five points move as one rigid set.
                                planePoints[0] = newMatrix44.InvertedTransform(newPlanePoints);
                                planePoints[0].Move(ref zAxisOriginal);
                                planePoints[1] = newMatrix44.InvertedTransform(newPlanePoints1);
                                planePoints[1].Move(ref zAxisOriginal);
                                planePoints[2] = newMatrix44.InvertedTransform(newPlanePoints2);
                                planePoints[2].Move(ref zAxisOriginal);
                                planePoints[3] = newMatrix44.InvertedTransform(newPlanePoints3);
                                planePoints[3].Move(ref zAxisOriginal);
                                planePoints[4] = newMatrix44.InvertedTransform(newPlanePoints4);
                                planePoints[4].Move(ref zAxisOriginal);

                                // The connected plane's points get the identical turn and shift,
                                // so the two planes keep their relative position.
                                connectedPlanePoints[0] = newMatrix44.InvertedTransform(newConnectedPlanePoints);
                                connectedPlanePoints[0].Move(ref zAxisOriginal);
                                connectedPlanePoints[1] = newMatrix44.InvertedTransform(newConnectedPlanePoints1);
                                connectedPlanePoints[1].Move(ref zAxisOriginal);
                                connectedPlanePoints[2] = newMatrix44.InvertedTransform(newConnectedPlanePoints2);
                                connectedPlanePoints[2].Move(ref zAxisOriginal);
                                connectedPlanePoints[3] = newMatrix44.InvertedTransform(newConnectedPlanePoints3);
                                connectedPlanePoints[3].Move(ref zAxisOriginal);
                                connectedPlanePoints[4] = newMatrix44.InvertedTransform(newConnectedPlanePoints4);
                                connectedPlanePoints[4].Move(ref zAxisOriginal);
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
