/*
 * Geometry helpers for reinforcement. One group turns a position on one item of a path into a
 * relative position over the whole path. Others measure distances, angles and arc lengths, find
 * plane intersections, and locate the foot of a perpendicular along members. The rest move rebar
 * points and hooks by translation, rotation about X, or a local coordinate system matrix. The
 * point-editing methods change the passed objects in place through SetX, SetY and SetZ, so callers
 * see the new coordinates without any return value.
 */
using System;
using System.Collections.Generic;
using CI.Geometry3D;

namespace StructuralModelTools
{
    public static partial class Reinforcement3DOperations
    {
        #region GetRelativePositionAlongPath

        /// <summary>
        /// Passes the member's Geometry polyline to the IPolyLine3D overload, so the result and
        /// failure cases are the same as there.
        /// </summary>
        public static bool GetRelativePositionAlongPath(GALVENO.StructModel.Structure.IMember1D path, int itemIndex,
            double relativePositionOnItem, out double relativePositionAlongPath)
        {
            return Reinforcement3DOperations.GetRelativePositionAlongPath(
                path.Geometry, itemIndex, relativePositionOnItem,
                out relativePositionAlongPath);
        }

        /// <summary>
        /// Adds up the lengths of the segments before itemIndex, adds the given fraction of the
        /// item's own length, and divides by the total path length. For segments 2, 3 and 5 with
        /// itemIndex 1 and relativePositionOnItem 0.5, the result is (2 + 1.5) / 10 = 0.35.
        /// relativePositionOnItem is not clamped, so values outside 0..1 give positions outside the
        /// item.
        /// </summary>
        public static bool GetRelativePositionAlongPath(IPolyLine3D path, int itemIndex,
            double relativePositionOnItem, out double relativePositionAlongPath)
        {
            // The out value is 0 on every false return.
            relativePositionAlongPath = 0;

            int itemsCount = path.Count;
            if (itemIndex < 0 || itemIndex >= itemsCount)
            {
                return false;
            }

            double length = path.GetLength();
            // The zero-length guard keeps the final division from dividing by zero.
            if (ModelPointCoordinates.IsZero(length))
            {
                return false;
            }

            double offset = 0;
            for (int i = 0; i < itemIndex; i++)
            {
                ISegment3D segment = path.Segments[i];
                // A null segment before the item adds nothing to the offset.
                if (segment != null)
                {
                    offset += segment.GetLength();
                }
            }
            double itemLength = path.Segments[itemIndex].GetLength();
            relativePositionAlongPath = (offset + (itemLength * relativePositionOnItem)) / length;

            return true;
        }

        /// <summary>
        /// Same calculation as the polyline overload, but each whole polyline in the list counts as
        /// one item. For lengths 4 and 6 with itemIndex 1 and relativePositionOnItem 0.25, the
        /// result is (4 + 1.5) / 10 = 0.55.
        /// </summary>
        public static bool GetRelativePositionAlongPath(List<IPolyLine3D> path, int itemIndex,
            double relativePositionOnItem, out double relativePositionAlongPath)
        {
            relativePositionAlongPath = 0;

            int itemsCount = path.Count;
            if (itemIndex < 0 || itemIndex >= itemsCount)
            {
                return false;
            }

            // only one polyLine3D in path
            if (itemsCount == 1)
            {
                // With a single item the relative position on the item already is the relative
                // position along the path, so it returns before any length is measured. This means
                // even a zero-length polyline succeeds here.
                relativePositionAlongPath = relativePositionOnItem;
                return true;
            }

            double length = 0;
            // Each length is measured once and cached here, then reused both for the total and for
            // the offset loop below.
            List<double> lengths = new List<double>(itemsCount);
            for (int i = 0; i < itemsCount; i++)
            {
                double polyLength = path[i].GetLength();
                lengths.Add(polyLength);
                length += polyLength;
            }

            if (ModelPointCoordinates.IsZero(length))
            {
                return false;
            }

            double offset = 0;
            for (int i = 0; i < itemIndex; i++)
            {
                offset += lengths[i];
            }
            double itemLength = lengths[itemIndex];
            relativePositionAlongPath = (offset + (itemLength * relativePositionOnItem)) / length;
            return true;
        }

        #endregion

        #region RebarShape3D operations

        // csharpier-ignore
        internal static double Distance(IPoint3D point1, IPoint3D point2)
        {
            // Plain Euclidean distance between the two points.
            return Math.Sqrt(
                Math.Pow(point2.GetX() - point1.GetX(), 2) +
                Math.Pow(point2.GetY() - point1.GetY(), 2) +
                Math.Pow(point2.GetZ() - point1.GetZ(), 2));
        }

        /// <summary>
        /// Returns the polar angle of (x, y) in the range [0, 2π). Atan covers only (-π/2, π/2), so
        /// π is added for negative x, and 2π for the fourth quadrant. For example, x = -1, y = -1
        /// gives Atan(1) = π/4, plus π, which is 5π/4. When x and y are both 0, the division 0/0
        /// makes the result NaN.
        /// </summary>
        internal static double ArcTanProblem(double x, double y)
        {
            double ang;
            if (x == 0.0 && y > 0.0)
            {
                ang = Math.PI / 2.0;
            }
            else if (x == 0 && y < 0)
            {
                ang = 3.0 / 2.0 * Math.PI;
            }
            else
            {
                ang = Math.Atan(y / x);
            }

            if (x < 0)
            {
                ang += Math.PI;
            }

            if (x > 0 && y < 0)
            {
                ang += 2 * Math.PI;
            }

            return ang;
        }

        /// <summary>
        /// Also returns a polar angle in [0, 2π), but through Atan2, whose negative results in (-π,
        /// 0) are shifted up by a full turn. For example, dX = 1, dY = -1 gives -π/4 from Atan2,
        /// which is shifted to about 7π/4. dX = 0 with dY &lt; 0 goes straight to 3π/2.
        /// </summary>
        internal static double GetAngle2D(double dX, double dY)
        {
            double angle = 0;
            if (dX == 0 && dY > 0)
            {
                angle = 1.5707963267949;
            }
            else if (dX == 0 && dY < 0)
            {
                angle = 3.0 / 2.0 * Math.PI;
            }
            else
            {
                angle = Math.Atan2(dY, dX);
            }

            if (angle < 0)
            {
                angle = angle + 6.28318530717959;
            }
            return angle;
        }

        // csharpier-ignore
        public static double AngleBetweenTwoVectors(Vector3D u, Vector3D v)
        {
            // The dot product is clamped to [-1, 1] because rounding can push it slightly outside
            // that range, and Acos returns NaN there.
            double dp = u.Dot(v);
            if (dp < -1.0)
            {
                dp = -1.0;
            }
            else if (dp > 1.0)
            {
                dp = 1.0;
            }
            return Math.Acos(dp);
        }

        // csharpier-ignore
        public static double GetArcLength(IPoint3D centerPoint, IPoint3D startPoint, IPoint3D endPoint, Vector3D arcNormal, double arcRadius)
        {
            Vector3D xAxis = startPoint.Subtract(centerPoint).Normalize;
            Vector3D yAxis = Vector3D.CrossProduct(arcNormal, xAxis).Normalize;

            //calculate lcs for unit arc
            Matrix44 tinv = Matrix44.CreateTransformationMatrix(centerPoint, xAxis, yAxis, arcNormal);

            // calculate the local angle
            IPoint3D locEnd = tinv * endPoint;
            IPoint3D locCenter = tinv * centerPoint;
            double startAngle = 0.0;
            double endAngle = Math.Atan2(locEnd.GetY() - locCenter.GetY(), locEnd.GetX() - locCenter.GetX()); // calculate the angles for unit arc at LCS
            // Atan2 returns values in (-π, π], so negative results are moved into [0, 2π). This
            // makes arcs longer than half a turn measure correctly.
            if (endAngle < 0)
            {
                endAngle += 2 * Math.PI;
            }
            if (endAngle - startAngle > 2 * Math.PI)
            {
                endAngle = startAngle + 2 * Math.PI;
            }
            double angle = endAngle - startAngle;

            return arcRadius * angle;
        }

        /// <summary>
        /// Sums the lengths of all polylines. A null list gives 0, but null entries in the list are
        /// not skipped.
        /// </summary>
        public static double GetLengthPolyLine3DCollection(List<IPolyLine3D> polyLine3DCollection)
        {
            if (polyLine3DCollection == null)
            {
                return 0;
            }
            double length = 0;
            for (int i = 0; i < polyLine3DCollection.Count; i++)
            {
                length += polyLine3DCollection[i].GetLength();
            }
            return length;
        }

        // csharpier-ignore
        private static bool IsPointLieOnPlane(IPoint3D planeOrigin, Vector3D planeNormal, IPoint3D pointToCheck)
        {
            // A point lies on the plane when its offset from the origin is perpendicular to the
            // normal, within the IsZero tolerance. Because the normal is not normalized, the
            // tolerance effectively scales with the normal's length.
            bool pointLiesOnPlane = false;

            Vector3D pointVector = new Vector3D(
                pointToCheck.GetX() - planeOrigin.GetX(),
                pointToCheck.GetY() - planeOrigin.GetY(),
                pointToCheck.GetZ() - planeOrigin.GetZ()
            );

            if (ModelPointCoordinates.IsZero(pointVector.Dot(planeNormal)))
            {
                pointLiesOnPlane = true;
            }

            return pointLiesOnPlane;
        }

        private static bool GetIntersectionPolyLine3DAndPlane(IPolyLine3D polyLine3D, IPoint3D planeOrigin, Vector3D planeNormal,
            out IPoint3D intersectionLocation, out Vector3D intersectionTangent, out double relativePositionAlongPolyLine3D)
        {
            intersectionLocation = null;
            intersectionTangent = new Vector3D();
            relativePositionAlongPolyLine3D = 0.0;

            // Takes the nearest intersection found with tolerance 1e-09. No intersection gives
            // false, with a null location and a zero relative position.
            PlaneIntersectionResult plin = GetNearestPlaneIntersection(polyLine3D, planeNormal, planeOrigin, 1e-09);

            if (plin == null)
            {
                return false;
            }
            else
            {
                // Copies the intersection into a new point, so the result does not share the
                // object held by the intersection result.
                intersectionLocation = Point3DFactory.CreateFromIPoint3D(plin.Result.Intersection);
                relativePositionAlongPolyLine3D = plin.RelativePositionOnPolyLine3D;

                ISegment3D arc = plin.Result.GetSegment() as ISegment3D;
                double spanPosition = plin.Result.GetSpanPos();

                // The tangent is the X axis of the hit segment's local system at the span
                // position. If the segment is not an ISegment3D, or it has no local system there,
                // the tangent stays as the newly constructed vector while the method still returns
                // true.
                if (arc != null)
                {
                    IMatrix44 lcs = arc.GetLCSOnPosInSegment(spanPosition);
                    if (lcs != null)
                    {
                        Vector3D cornerTangent = lcs.AxisX;
                        intersectionTangent.DirectionX = cornerTangent.DirectionX;
                        cornerTangent = lcs.AxisX;
                        intersectionTangent.DirectionY = cornerTangent.DirectionY;
                        cornerTangent = lcs.AxisX;
                        intersectionTangent.DirectionZ = cornerTangent.DirectionZ;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Walks members and their elements in order, adding each element's length to
        /// absolutePosition. It stops at the first element whose perpendicular foot lies within [0,
        /// length], with tolerance 0.0001. For elements of lengths 3 and 4 with the foot at 0.5 of
        /// the second, the result is 3 + 2 = 5. If no element matches, it returns false and
        /// absolutePosition holds the total length walked. Null members are skipped and add
        /// nothing.
        /// </summary>
        public static bool GetPerpendigularToMember1D(List<GALVENO.StructModel.Structure.IMember1D> members, IPoint3D point, out double absolutePosition)
        {
            absolutePosition = 0;

            if (members == null)
            {
                return false;
            }

            for (int i = 0; i < members.Count; ++i)
            {
                GALVENO.StructModel.Structure.IMember1D member = members[i];

                if (member != null)
                {
                    foreach (GALVENO.StructModel.Structure.IElement1D element in member.Elements1D)
                    {
                        double length = element.Segment.GetLength();

                        double relPosition = -1;
                        if (element.Segment.GetPerpendigularAt(point, ref relPosition))
                        {
                            double elePosition = relPosition * length;

                            // point is inside element
                            if (ModelPointCoordinates.IsGreaterOrEqual(elePosition, 0, 0.0001))
                            {
                                if (ModelPointCoordinates.IsLessOrEqual(elePosition, length, 0.0001))
                                {
                                    // Only the part of the matching element up to the foot is
                                    // added, after the full lengths of all earlier elements.
                                    absolutePosition += elePosition;
                                    return true;
                                }
                            }
                        }

                        absolutePosition += length;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Rotates the points in place about the line through insertPoint parallel to global X. The
        /// order shift, rotate, shift back matters: rotating first would turn the points about the
        /// origin instead. A null or empty list, or an angle within the IsZero tolerance, leaves
        /// the points untouched.
        /// </summary>
        public static void RotateXRebarShapePoints(IList<GALVENO.StructModel.Structure.IRebarPoint3D> rebarPoints, IPoint3D insertPoint, double angleXRad)
        {
            if (rebarPoints == null || rebarPoints.Count <= 0)
            {
                return;
            }

            if (ModelPointCoordinates.IsZero(angleXRad))
            {
                return;
            }

            // first shift the points so that the insert point lies in the origin
            for (int i = 0; i < rebarPoints.Count; i++)
            {
                GALVENO.StructModel.Structure.IRebarPoint3D rebarPoint = rebarPoints[i];
                rebarPoint.SetX(rebarPoint.GetX() - insertPoint.GetX());

                GALVENO.StructModel.Structure.IRebarPoint3D rebarPoint2 = rebarPoints[i];
                rebarPoint2.SetY(rebarPoint2.GetY() - insertPoint.GetY());

                GALVENO.StructModel.Structure.IRebarPoint3D rebarPoint3 = rebarPoints[i];
                rebarPoint3.SetZ(rebarPoint3.GetZ() - insertPoint.GetZ());
            }

            // rotate around the X axis
            Matrix44 transformation = new Matrix44();
            // After the shift the rotation axis passes through the origin, which now corresponds
            // to insertPoint.
            transformation.Rotate(angleXRad, new Vector3D(1, 0, 0));

            // csharpier-ignore
            for (int i = 0; i < rebarPoints.Count; i++)
            {
                // The transformed coordinates are written back into the same point objects rather
                // than replacing the list entries. References held elsewhere therefore see the
                // rotation.
                IPoint3D rebarShapePoint = transformation.Transform(rebarPoints[i]);

                rebarPoints[i].SetX(rebarShapePoint.GetX());
                rebarPoints[i].SetY(rebarShapePoint.GetY());
                rebarPoints[i].SetZ(rebarShapePoint.GetZ());
            }

            // shift back
            for (int i = 0; i < rebarPoints.Count; i++)
            {
                GALVENO.StructModel.Structure.IRebarPoint3D rebarPoint = rebarPoints[i];
                rebarPoint.SetX(rebarPoint.GetX() + insertPoint.GetX());

                GALVENO.StructModel.Structure.IRebarPoint3D rebarPoint2 = rebarPoints[i];
                rebarPoint2.SetY(rebarPoint2.GetY() + insertPoint.GetY());

                GALVENO.StructModel.Structure.IRebarPoint3D rebarPoint3 = rebarPoints[i];
                rebarPoint3.SetZ(rebarPoint3.GetZ() + insertPoint.GetZ());
            }
        }

        /// <summary>
        /// Moves every point in place by the same vector. Null entries are skipped by
        /// TranslateRebarShapePoint.
        /// </summary>
        public static void TranslateRebarShapePoints(IList<GALVENO.StructModel.Structure.IRebarPoint3D> rebarPoints, Vector3D translation)
        {
            if (rebarPoints == null || rebarPoints.Count <= 0)
            {
                return;
            }

            for (int i = 0; i < rebarPoints.Count; i++)
            {
                TranslateRebarShapePoint(rebarPoints[i], translation);
            }
        }

        public static void TranslateRebarShapePoint(IPoint3D rebarPoint, Vector3D translation)
        {
            if (rebarPoint == null)
            {
                return;
            }

            // Each coordinate is offset by the matching vector component. For example, (1, 2, 3)
            // moved by (0, 0, 5) becomes (1, 2, 8).
            rebarPoint.SetX(rebarPoint.GetX() + translation.DirectionX);
            rebarPoint.SetY(rebarPoint.GetY() + translation.DirectionY);
            rebarPoint.SetZ(rebarPoint.GetZ() + translation.DirectionZ);
        }

        /// <summary>
        /// Transforms the shape's position point by lcs and re-aims both end hooks. Because
        /// TransformRebarHooksToLCS throws for hooks that are not IRebarHookBend, this call can
        /// throw as well.
        /// </summary>
        public static void TransformRebarShapeToLCS(GALVENO.StructModel.Structure.IRebarShape rebarshape, IMatrix44 lcs)
        {
            if (rebarshape == null)
            {
                return;
            }

            if (lcs == null)
            {
                return;
            }

            Reinforcement3DOperations.TransformRebarPointToLCS(rebarshape.GetRebarPointPosition(), lcs);
            Reinforcement3DOperations.TransformRebarHooksToLCS(rebarshape.StartBend, lcs);
            Reinforcement3DOperations.TransformRebarHooksToLCS(rebarshape.EndBend, lcs);
        }

        // csharpier-ignore
        public static void TransformRebarHooksToLCS(GALVENO.StructModel.Structure.IRebarHookBase rebarHook, IMatrix44 lcs)
        {
            if (rebarHook == null)
            {
                return;
            }

            if (lcs == null)
            {
                return;
            }

            // An identity matrix would leave the hook direction unchanged, so it returns early.
            if (lcs.IsIdentity(false))
            {
                return;
            }

            GALVENO.StructModel.Structure.IRebarHookBase hook = rebarHook as GALVENO.StructModel.Structure.IRebarHookBase;
            if (hook is GALVENO.StructModel.Structure.IRebarHookBend)
            {
                // The new direction is the lcs column picked by GetLcsDominantAxis for this hook.
                // Only the direction changes; no hook point is moved here.
                Vector3D hookDirection = lcs.GetColumn(Reinforcement3DOperations.GetLcsDominantAxis(hook));
                hook.SetDirection(hookDirection);
            }
            else
            {
                // Hook types other than IRebarHookBend are rejected with NotSupportedException.
                throw new NotSupportedException();
            }
        }

        public static void TransformRebarPointToLCS(GALVENO.StructModel.Structure.IRebarPoint3D rebarPoint, IMatrix44 lcs)
        {
            // IRebarPoint3D is passed on as an IPoint3D, so the same in-place transformation
            // applies.
            Reinforcement3DOperations.TransformPoint3DToLCS(rebarPoint, lcs);
        }

        public static void TransformPoint3DToLCS(IPoint3D rebarPoint, IMatrix44 lcs)
        {
            if (rebarPoint == null)
            {
                return;
            }

            if (lcs == null)
            {
                return;
            }

            // The product of lcs and the point is a separate point, and its coordinates are copied
            // back so the caller's object is updated.
            IPoint3D point3d = lcs * rebarPoint;

            rebarPoint.SetX(point3d.GetX());
            rebarPoint.SetY(point3d.GetY());
            rebarPoint.SetZ(point3d.GetZ());
        }

        /// <summary>
        /// Uses lcs.Transform instead of the multiplication operator. Unlike TransformPoint3DToLCS,
        /// lcs has no null check here, so callers must pass a matrix.
        /// </summary>
        public static void TransformRebarStirrupPoint(IPoint3D rebarPoint, IMatrix44 lcs)
        {
            if (rebarPoint == null)
            {
                return;
            }

            IPoint3D point3d = lcs.Transform(rebarPoint);

            rebarPoint.SetX(point3d.GetX());
            rebarPoint.SetY(point3d.GetY());
            rebarPoint.SetZ(point3d.GetZ());
        }

        /// <summary>
        /// Builds a polyline from the stirrup geometry with CreatePolyLine and returns its
        /// translated geometry. A null input, or a null result from CreatePolyLine, gives null.
        /// </summary>
        public static IPolyLine3D TranslateRebarStirrupGeometry(GALVENO.StructModel.Structure.IRebarPolyLine3D rebarStirrupGeometry, Vector3D translation)
        {
            if (rebarStirrupGeometry == null)
            {
                return null;
            }

            IPolyLine3D polyLine3D = Reinforcement3DOperations.CreatePolyLine(rebarStirrupGeometry);
            if (polyLine3D == null)
            {
                return null;
            }

            return polyLine3D.GetTranslatedGeometry(translation);
        }
        #endregion
    }
}
