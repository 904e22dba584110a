/*
 * Locates the segment under a relative position along a 3D path, and converts 3D polylines to 2D.
 * The path can be a list of span elements, a polyline or a member's geometry. The lookups walk the
 * segments while summing their lengths, stop at the first segment whose end fraction reaches the
 * requested position, and report the local position on it. When the position falls exactly on a
 * joint, they also report the following segment at local 0. The section-cut helpers gather plane
 * hits per segment and keep the hit closest to the plane origin. The converters project each
 * segment end into the YZ or ZY plane, optionally after a local coordinate system transform.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using CommonUtils = SyneLin.Connections.MathUtils;


namespace StructuralModelTools
{
    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// Gets span segment at position.
        /// </summary>
        /// <param name="elements1D">The span elements forming the path.</param>
        /// <param name="totalLength">Total length of the path.</param>
        /// <param name="relativePositionAlongPolyLine3D">Global value along the path defined in [0,1].</param>
        public static void GetSpanSegmentAtPosition(IList<ISpanElement> elements1D, double totalLength,
                         double relativePositionAlongPolyLine3D,
                         out ISegment3D segmentCurrent, out double relativePositionOnSegmentCurrent, out int inxOfSegmentCurrent,
                         out ISegment3D segmentNext, out double relativePositionOnSegmentNext, out int inxOfSegmentNext)
        {
            // These defaults (null segments, index -1, position 0) are what callers get when no
            // segment matches, for a zero-length path or a position beyond the end.
            segmentCurrent = null; relativePositionOnSegmentCurrent = 0; inxOfSegmentCurrent = -1;
            segmentNext = null; relativePositionOnSegmentNext = 0; inxOfSegmentNext = -1;

            // Guards the division by totalLength below; a zero-length path reports nothing.
            if (CommonUtils.AreEqual(totalLength, 0, 1e-9)) return;

            double totalLengthSoFar = 0;
            double totalLengthSoFarPrev = 0;
            // Example: lengths 2 and 3 with totalLength 5 give end fractions 0.4 and 1.0. Position
            // 0.7 skips segment 0 and matches segment 1 with local (3.5 - 2) / 3 = 0.5.
            for (int i = 0; i < elements1D.Count; i++)
            {
                var segment = elements1D[i].Segment;
                double segmentLength = segment.GetLength();
                totalLengthSoFarPrev = totalLengthSoFar;
                totalLengthSoFar += segmentLength;
                double globalPositionMax = totalLengthSoFar / totalLength;

                // The 1e-10 slack lets a position that rounds slightly past a segment end still
                // land on it. If totalLength exceeds the summed lengths, the last fraction stays
                // below 1 and position 1 matches nothing.
                if (relativePositionAlongPolyLine3D <= globalPositionMax + 1e-10)
                {
                    // Converts the global fraction back to a length, subtracts the lengths of the
                    // earlier segments and divides by this segment's length. Example: 0.4 × 5 on
                    // the first segment of length 2 gives (2 - 0) / 2 = 1.
                    relativePositionOnSegmentCurrent = (relativePositionAlongPolyLine3D * totalLength - totalLengthSoFarPrev) / segmentLength;
                    inxOfSegmentCurrent = i;
                    segmentCurrent = segment;
                    // The last segment has no successor, so the next outputs keep their defaults
                    // there.
                    if (inxOfSegmentCurrent < elements1D.Count - 1)
                    {
                        var spanElement = elements1D[i + 1];
                        segment = spanElement?.Segment;
                        totalLengthSoFar += segment.GetLength();
                        // Only a position that sits on the joint within 1e-9 also reports the
                        // following segment, at its start. Example: 0.4 gives current 0 at local 1
                        // and next 1 at local 0.
                        if (CommonUtils.AreEqual(relativePositionAlongPolyLine3D - globalPositionMax, 0.0, 1e-9))
                        {
                            relativePositionOnSegmentNext = 0;
                            inxOfSegmentNext = i + 1;
                            segmentNext = segment;
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Gets segment at position.
        /// </summary>
        /// <param name="polyLine">The input poly-line.</param>
        /// <param name="relativePositionAlongPolyLine3D">Global value along poly-line defined in [0,1].</param>
        public static void GetSegmentAtPosition(this IPolyLine3D polyLine,
                         double relativePositionAlongPolyLine3D,
                         out ISegment3D segmentCurrent, out double relativePositionOnSegmentCurrent, out int inxOfSegmentCurrent,
                         out ISegment3D segmentNext, out double relativePositionOnSegmentNext, out int inxOfSegmentNext)
        {
            // Same not-found defaults as the span variant.
            segmentCurrent = null; relativePositionOnSegmentCurrent = 0; inxOfSegmentCurrent = -1;
            segmentNext = null; relativePositionOnSegmentNext = 0; inxOfSegmentNext = -1;

            // Unlike the span variant, the total length is taken from the polyline itself, so the
            // fractions always match its segments.
            double totalLength = polyLine.GetLength();
            if (CommonUtils.AreEqual(totalLength, 0, 1e-9)) return;

            if (CommonUtils.AreEqual(relativePositionAlongPolyLine3D, 1.0, 1e-10))
            {
                // The inner test checks the same gap, this time measured as a length in path units
                // rather than as a fraction.
                if (CommonUtils.AreEqual((relativePositionAlongPolyLine3D - 1.0) * totalLength, 0.0, 1e-4))
                {
                    // Local position 1 is reported on the last segment at the path end, as the
                    // loop formula would give. Callers rely on this index, not on the local
                    // value.
                    relativePositionOnSegmentCurrent = 1;
                    inxOfSegmentCurrent = polyLine.Count() - 1;
                    segmentCurrent = polyLine.ElementAt(inxOfSegmentCurrent);
                    return;
                }
            }

            double totalLengthSoFar = 0;
            double totalLengthSoFarPrev = 0;
            // Same cumulative walk and local-position formula as the span variant, reading
            // segments by index from the polyline.
            for (int i = 0; i < polyLine.Count(); i++)
            {
                var segment = polyLine.ElementAt(i);
                double segmentLength = segment.GetLength();
                totalLengthSoFarPrev = totalLengthSoFar;
                totalLengthSoFar += segmentLength;
                double globalPositionMax = totalLengthSoFar / totalLength;

                if (relativePositionAlongPolyLine3D <= globalPositionMax + 1e-10)
                {
                    relativePositionOnSegmentCurrent = (relativePositionAlongPolyLine3D * totalLength - totalLengthSoFarPrev) / segmentLength; 
                    inxOfSegmentCurrent = i;
                    segmentCurrent = segment;
                    if (inxOfSegmentCurrent < polyLine.Count() - 1)
                    {
                        segment = polyLine.ElementAt(i + 1);
                        totalLengthSoFar += segment.GetLength();
                        // At a joint the next segment is reported at local 0, so callers can treat
                        // the point as belonging to both segments.
                        if (CommonUtils.AreEqual(relativePositionAlongPolyLine3D - globalPositionMax, 0.0, 1e-9))
                        {
                            relativePositionOnSegmentNext = 0;
                            inxOfSegmentNext = i + 1;
                            segmentNext = segment;
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Forwards to the polyline lookup on the member's geometry, so positions are fractions of
        /// that geometry's length.
        /// </summary>
        public static void GetSegmentAtPosition(this IMember1D member1D, double relativePositionAlongMember1D, out ISegment3D current, out double relativePositionOnCurrent, out int inxOfCurrent, out ISegment3D next, out double relativePositionOnNext, out int inxOfNext)
        {
            member1D.Geometry.GetSegmentAtPosition(relativePositionAlongMember1D, out current, out relativePositionOnCurrent, out inxOfCurrent, out next, out relativePositionOnNext, out inxOfNext);
        }

        /// <summary>
        /// Forwards unchanged; all outputs come from GetRelativePosInSegment on the design member.
        /// </summary>
        public static void GetMember1DAtPosition(this IRebarParentElementDesignMember rebarParentElementDesignMember, double relativePositionAlongPath, out IMember1D current, out double relativePositionOnCurrent, out int inxOfCurrent, out IMember1D next, out double relativePositionOnNext, out int inxOfNext)
        {
            rebarParentElementDesignMember.GetRelativePosInSegment(relativePositionAlongPath, out current, out relativePositionOnCurrent, out inxOfCurrent, out next, out relativePositionOnNext, out inxOfNext);
        }

        #region Section cut

        /// <summary>
        /// Finds nearest intersection in case of more than 1 intersection is found
        /// </summary>
        internal static PlaneIntersectionResult GetNearestPlaneIntersection(IPolyLine3D polyline, Vector3D planeNormal, IPoint3D PlaneOrigin, double tolerance)
        {
            var result = new List<PlaneIntersectionResult>();
            // The list starts empty, so one entry means a single segment was hit and needs no
            // distance comparison.
            if (GetPlaneIntersection(polyline, planeNormal, PlaneOrigin, ref result, tolerance))
            {
                if (result.Count == 1)
                    return result[0];

                // With several hits, the one whose point is closest to the plane origin wins.
                return FindNearestPoint(result, PlaneOrigin);
            }
            else
                return null;
        }

        /// <summary>
        /// Appends one result per intersected segment to the caller's list and returns true if any
        /// segment hit the plane. Earlier entries in the list are kept.
        /// </summary>
        internal static bool GetPlaneIntersection(IPolyLine3D polyline, Vector3D n, IPoint3D p0, ref List<PlaneIntersectionResult> result, double tolerance)
        {
            
            bool found = false;
            // One scratch list is shared by every segment call. Each call is read through its last
            // entry, so earlier entries never affect later segments.
            List<CI.Geometry3D.PlaneIntersectionOperation.PlaneIntersection> temp = new List<CI.Geometry3D.PlaneIntersectionOperation.PlaneIntersection>();
            for (int i = 0; i < polyline.Count(); i++)
            {
                if (polyline.ElementAt(i).GetPlaneIntersection(n, p0, ref temp, tolerance))
                {
                    // Only the newest entry is taken, so a segment contributes at most one hit
                    // even if its call added more.
                    var intersection = temp[temp.Count - 1];

                    Reinforcement3DOperations.PlaneIntersectionResult r = new Reinforcement3DOperations.PlaneIntersectionResult();
                    r.Result = intersection;
                    // Converts the hit point on segment i into a fraction along the whole
                    // polyline. This lets callers feed it back into the segment lookups above.
                    polyline.GetPositionOfPoint(i, intersection.Intersection, out r.RelativePositionOnPolyLine3D);
                    result.Add(r);
                    found = true;
                }
            }

            return found;
        }


        /// <summary>
        /// Finds from where nearest to to
        /// </summary>
        private static PlaneIntersectionResult FindNearestPoint(IEnumerable<PlaneIntersectionResult> from, IPoint3D to)
        {
            PlaneIntersectionResult nearestPoint = null;
            double minDistance = Double.PositiveInfinity;
            foreach (var item in from)
            {
                double distance = item.Result.Intersection.Distance(to);
                // The strict comparison keeps the first of equally distant hits, in segment order.
                if (distance < minDistance)
                {
                    nearestPoint = item;
                    minDistance = distance;
                }
            }

            return nearestPoint;
        }
        #endregion


        #region ConvertPolyLine3DToPolyLine2D
        /// <summary>
        /// Transforms by the local coordinate system if not null
        /// </summary>
        private static IPoint3D TransformPoint_PolyLine3DToPolyLine2D(IPoint3D point, LCSysAtPath lcs, bool includeEcc)
        {
            // Without a coordinate system the point is returned as is.
            if (lcs == null)
                return point;

            IPoint3D p = null;
            if (includeEcc)
                p = lcs.Transform(point);
            else
                p = lcs.TransformWithoutEcc(point);

            // A transform that yields null falls back to the untransformed point, so the result is
            // null only if the input point is.
            if (p != null)
                return p;
            else
                return point;
        }

        /// <summary>
        /// Converts polyline 3D to polyline 2D using YZ plane. X coordinate is ignored.
        /// </summary>
        public static IPolyLine2D ConvertPolyLine3DToPolyLine2D_YZ(IPolyLine3D source, LCSysAtPath lcsAtPath, bool includeEcc = false)
        {
            // Null input or a polyline without segments yields null rather than an empty 2D
            // polyline.
            if (source == null)
                return null;

            var segments = source.Segments;
            if (segments.Count() <= 0)
                return null;

            PolyLine2D result = new PolyLine2D();

            // The eccentricity flag picks which of the two matrices is used. A null lcsAtPath, or
            // a null matrix, leaves the points untransformed.
            IMatrix44 m = null;
            if(lcsAtPath != null)
            {
                if(includeEcc)
                    m = lcsAtPath?.ResultTransformationMatrix;
                else
                    m = lcsAtPath?.ResultTransformationMatrixWithoutEcc;

            }

            IPoint3D pt = null;

            // Only the first segment's start point is read. The rest of the shape is built from
            // segment ends, so it assumes each segment starts where the previous one ended.
            if (m == null)
                pt = segments.ElementAt(0).StartPoint;
            else
                pt = m.Transform(segments.ElementAt(0).StartPoint);

            // The 3D X coordinate is dropped. Example: an untransformed point (5, 2, 3) becomes
            // (2, 3).
            result.Add(new IdaComPoint2D(pt.Y, pt.Z));
            // Each 2D segment stores only its end point; its start is the previous segment's end.
            foreach (var segment in segments)
            {
                if (segment is ILineSegment3D)
                {
                    IPoint3D end = null;
                    if (m == null)
                        end = (segment as ILineSegment3D).EndPoint;
                    else
                        end = m.Transform((segment as ILineSegment3D).EndPoint);

                    LineSegment2D ls2d = new LineSegment2D(new IdaComPoint2D(end.Y, end.Z));
                    result.Segments.Add(ls2d);
                }
                else if (segment is IArcSegment3D)
                {
                    var asg = segment as IArcSegment3D;

                    IPoint3D ep = null;
                    if (m == null)
                        ep = asg.EndPoint;
                    else
                        ep = m.Transform(asg.EndPoint);

                    IdaComPoint2D endPoint = new IdaComPoint2D(ep.Y, ep.Z);


                    IPoint3D ip = null;
                    if (m == null)
                        ip = asg.IntermedPoint;
                    else
                        ip = m.Transform(asg.IntermedPoint);

                    IdaComPoint2D intermedPoint = new IdaComPoint2D(ip.Y, ip.Z);

                    // The arc is rebuilt from its end point and intermediate point. Together with
                    // the previous end, these three points fix the circle.
                    CircularArcSegment2D arc2D = new CircularArcSegment2D(endPoint, intermedPoint);

                    result.Segments.Add(arc2D);
                }
                else
                    throw new NotSupportedException();
            }

            return result;
        }


        /// <summary>
        /// Converts polyline 3D to polyline 2D using ZY plane, Y and Z swapped. X coordinate is ignored.
        /// </summary>
        public static IPolyLine2D ConvertPolyLine3DToPolyLine2D_ZY(IPolyLine3D source, LCSysAtPath lcsAtPath, bool includeEcc = false)
        {
            if (source == null)
                return null;

            var segments = source.Segments;
            if (segments.Count() <= 0)
                return null;

            PolyLine2D result = new PolyLine2D();

            IMatrix44 m = null;
            if (lcsAtPath != null)
            {
                if (includeEcc)
                    m = lcsAtPath?.ResultTransformationMatrix;
                else
                    m = lcsAtPath?.ResultTransformationMatrixWithoutEcc;
            }


            IPoint3D pt = null;
            if (m == null)
                pt = segments.ElementAt(0).StartPoint;
            else
                pt = m.Transform(segments.ElementAt(0).StartPoint);

            // Same steps as the YZ variant but with the axes swapped. Example: (5, 2, 3) becomes
            // (3, 2), so the shape is mirrored and arcs turn the opposite way.
            result.Add(new IdaComPoint2D(pt.Z, pt.Y));
            foreach (var segment in segments)
            {
                if (segment is ILineSegment3D)
                {
                    IPoint3D end = null;
                    if (m == null)
                        end = (segment as ILineSegment3D).EndPoint;
                    else
                        end = m.Transform((segment as ILineSegment3D).EndPoint);
                    // Line ends use the same swapped order as the start point, keeping every
                    // vertex in one plane.
                    LineSegment2D ls2d = new LineSegment2D(new IdaComPoint2D(end.Z, end.Y));
                    result.Segments.Add(ls2d);
                }
                else if (segment is IArcSegment3D)
                {
                    var asg = segment as IArcSegment3D;


                    IPoint3D ep = null;
                    if (m == null)
                        ep = asg.EndPoint;
                    else
                        ep = m.Transform(asg.EndPoint);

                    IdaComPoint2D endPoint = new IdaComPoint2D(ep.Z, ep.Y);


                    IPoint3D ip = null;
                    if (m == null)
                        ip = asg.IntermedPoint;
                    else
                        ip = m.Transform(asg.IntermedPoint);

                    // The intermediate point is swapped too, so the mirrored arc still passes
                    // through the projected original points.
                    IdaComPoint2D intermedPoint = new IdaComPoint2D(ip.Z, ip.Y);
                    CircularArcSegment2D arc2D = new CircularArcSegment2D(endPoint, intermedPoint);
                    result.Segments.Add(arc2D);
                }
                else
                    throw new NotSupportedException();
            }

            return result;
        }
        #endregion
    }
}
