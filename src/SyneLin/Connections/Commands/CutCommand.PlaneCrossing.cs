/*
 * Helpers for a cutting command that test a connected beam's plate outlines against a plane. One
 * reports whether the outline points lie on more than one side of the plane. The other finds the
 * largest signed distance of any outline segment endpoint from the plane.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;

namespace SyneLin.Connections.Commands
{
    public partial class CutCommand : ConnectionCommandBase
    {
        /// <summary>
        /// Compares the sign of each segment endpoint's signed distance with the sign of the first
        /// segment's start point. A point lying exactly on the plane has sign zero, so it counts as
        /// a different side. Returns false when there are no segments.
        /// </summary>
        private static bool CrossesPlane(SyneLin.Connections.Model.IConnectedBeam beam, Plane3D basePlane)
        {
            var plates = beam.Plates.Values;

            // Flattens the outline segments of every plate into one list, so the test spans the
            // whole beam rather than one plate.
            List<ISegment3D> curves = plates.SelectMany(plate => plate.Region.Outline).ToList();

            bool differentSide = false;

            int firstSide = 0;
            for (int i = 0; i < curves.Count; i++)
            {
                var curve = curves[i];
                int startSide = Math.Sign(basePlane.GetSignedDistance(curve.StartPoint));

                if (i == 0)
                {
                    firstSide = startSide;
                }
                else if (startSide != firstSide)
                {
                    differentSide = true;
                    break;
                }

                int endSide = Math.Sign(basePlane.GetSignedDistance(curve.EndPoint));

                if (endSide != firstSide)
                {
                    differentSide = true;
                    break;
                }
            }

            return differentSide;
        }

        /// <summary>
        /// Returns the furthest distance value (on the beam) having contour curves of all plates from base plane. 
        /// </summary>
        private static double MaxDistanceFromPlane(List<ISegment3D> curves, Plane3D basePlane)
        {
            // With an empty list, the loop never runs and negative infinity is returned.
            double max = double.NegativeInfinity;
            for (int i = 0; i < curves.Count; i++)
            {
                var curve = curves[i];
                var startPoint = curve.StartPoint;
                var endPoint = curve.EndPoint;

                double startDistance = basePlane.GetSignedDistance(startPoint);
                double endDistance = basePlane.GetSignedDistance(endPoint);
                if (MathTolerance.IsGreater(startDistance, max, 1e-10))
                {
                    max = startDistance;
                }
                if (MathTolerance.IsGreater(endDistance, max, 1e-10))
                {
                    max = endDistance;
                }

            }
            return max;
        }
    }
}
