/*
 * Picks the member segments that end on a region edge parallel to a given direction, then marks a
 * band of the given width on both sides of the origin along the region outline as AddPosition
 * entries keyed by outline segment. DispatchStructuralSegments matches segment end points to the
 * outline edges and then to the opening edges. It removes unmatched segments from the caller's
 * dictionary and builds band pieces around the last matched outline edge. These pass through
 * BuildConnectionSegments to AssignAbsolutePositions. Both dictionaries passed in are changed in
 * place.
 */
namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using CI.Geometry2D;
    using CI.Geometry3D;
    using SyneLin.DRDesign;
    using AddPosition = global::AnalysisModelCreator.StructuralAnalysisDispatch.AddPosition;


    /// <summary>
    /// Dispatch of structural model
    /// </summary>
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// The band is measured from the start of the last parallel outline edge that a member
        /// segment ends on. Where the band runs past that edge, the remainder is taken from
        /// neighbouring outline edges, wrapping around the closed outline.
        /// </summary>
        private void DispatchStructuralSegments(IDictionary<MemberPart2D, IList<ISegment2D>> segmentsByMember, DRDesign.Point2D origin, double width, Vector direction, IRegion2D region, IDictionary<ISegment2D, IList<AddPosition>> addPositionsBySegment)
        {
            IList<ConnectionLineSegment> connectionSegments = new List<ConnectionLineSegment>();
            IList<ISegment2D> dispatched = new List<ISegment2D>();

            // Flattened copy of every member segment. A segment is removed once it matches an
            // edge, so each segment is matched to at most one edge, and the walks stop early once
            // none are left.
            IList<ISegment2D> crossed = (from line in segmentsByMember
                                         from s in line.Value
                                         select s).ToList();

            IPolyLine2D axis = region.Outline;
            Point lastPointOfN = axis.StartPoint;
            ISegment2D prevSeg = null;

            int i = 0;
            while (i < axis.Segments.Count)
            {
                if (crossed.Count == 0) break;

                ISegment2D seg = axis.Segments[i];

                ISegment2D crossingesegment = null;

                // Only the first member segment whose end point lies on this edge, within 1e-6, is
                // taken. Any other segment ending on the same edge can still match a later edge.
                foreach (var item in crossed)
                {
                    Point point = item.EndPoint;
                    if (GeomOperation.IsPointOnSegment(seg, ref lastPointOfN, ref point, 0.000001, out double t))
                    {
                        crossingesegment = item;
                        break;
                    }
                }

                if (crossingesegment != null)
                {
                    // A zero cross product means the edge tangent at its start is parallel or
                    // antiparallel to direction. A match on a non-parallel edge is still removed
                    // from crossed but is not dispatched.
                    if (GeomOperation.IsZero(Vector.CrossProduct(GeomOperation.GetTangentOnSegment(seg, ref lastPointOfN, 0.0), direction), Tolerance))
                    {
                        dispatched.Add(crossingesegment);
                        prevSeg = seg;
                    }
                    crossed.Remove(crossingesegment);
                }

                // Segments only store their end point, so the start of the next edge is carried
                // forward here.
                lastPointOfN = seg.EndPoint;
                ++i;
            }

            // Only member segments matched on the outline have been added to dispatched at this
            // point, and each of them also set prevSeg to its edge. So prevSeg is non-null here
            // and refers to the last parallel crossed edge.
            if (dispatched.Count > 0)
            {
                int idx = axis.Segments.IndexOf(prevSeg);
                // The start of edge idx is the end of the edge before it, or the outline start for
                // the first edge.
                Point pointOnSegment = idx == 0 ? axis.StartPoint : axis.Segments[idx - 1].EndPoint;
                double length = GeomOperation.GetLength(axis.Segments[idx], ref pointOnSegment);
                // The straight distance from the origin to the edge start is used as the offset
                // along the edge. Parameters below divide it by the edge length.
                Vector dist = origin.Location - pointOnSegment;
                double distLen = dist.Length;
                ConnectionLineSegment conElem = new ConnectionLineSegment();
                conElem.Segment = prevSeg;
                conElem.StartPoint = pointOnSegment;
                // Example: with width 0.5, distLen 0.8 and length 2, Begin lies at parameter 0.15,
                // which is 0.3 along the edge.
                if (distLen >= width)
                {
                    Point hlp = GeomOperation.GetPointOnSegment(prevSeg, ref pointOnSegment, (distLen - width) / length);
                    conElem.Begin = hlp;
                }
                else
                {
                    conElem.Begin = pointOnSegment;
                    // The band starts before this edge, so the missing length is taken from
                    // earlier edges, walking backwards. Example: with width 0.5 and distLen 0.2,
                    // missPart is 0.3. On a previous edge of length 1, Begin is placed 0.3 before
                    // that edge's end.
                    double missPart = width - distLen;
                    int i2 = idx - 1;//index of first point of previous segment
                    while (missPart > 0.0)
                    {
                        // Wraps from the first edge to the last, treating the outline as closed.
                        if (i2 < 0) i2 = axis.Segments.Count - 1;
                        Point pointOnSegment2 = i2 == 0 ? axis.StartPoint : axis.Segments[i2 - 1].EndPoint;
                        double length2 = GeomOperation.GetLength(axis.Segments[i2], ref pointOnSegment2);
                        dist = origin.Location - pointOnSegment;
                        ConnectionLineSegment segmentBefore = new ConnectionLineSegment();
                        segmentBefore.Segment = axis.Segments[i2];
                        segmentBefore.StartPoint = pointOnSegment2;
                        ConnectionLineSegment prev = segmentBefore;
                        if (missPart <= length2)
                        {
                            // The parameter (length2 - missPart) / length2 puts Begin exactly
                            // missPart before the end. A longer missPart covers the whole edge and
                            // continues on the edge before.
                            Point hlp = GeomOperation.GetPointOnSegment(axis.Segments[i2], ref pointOnSegment2, (length2 - missPart) / length2);
                            prev.Begin = hlp;
                        }
                        else
                        {
                            prev.Begin = pointOnSegment2;
                        }
                        prev.End = axis.Segments[i2].EndPoint;
                        connectionSegments.Add(prev);
                        missPart -= length2;
                        i2--;
                    }
                }

                // Example: with distLen 0.8, width 0.5 and length 2, the band ends at parameter
                // 0.65 on this edge and no forward walk is needed.
                if (distLen + width <= length)
                {
                    Point hlp2 = GeomOperation.GetPointOnSegment(prevSeg, ref pointOnSegment, (distLen + width) / length);
                    conElem.End = hlp2;
                    connectionSegments.Add(conElem);
                }
                else
                {
                    conElem.End = prevSeg.EndPoint;
                    connectionSegments.Add(conElem);
                    // The part of the band beyond this edge's end. Example: with length 1, distLen
                    // 0.8 and width 0.5, missPart is 0.3, taken from the following edges.
                    double missPart = width - (length - distLen);
                    int i2 = idx + 1;
                    while (missPart > 0.0)
                    {
                        // Wraps from the last edge back to the first.
                        if (i2 >= axis.Segments.Count) i2 = 0;
                        Point pointOnSegment2 = i2 == 0 ? axis.StartPoint : axis.Segments[i2 - 1].EndPoint;
                        double length2 = GeomOperation.GetLength(axis.Segments[i2], ref pointOnSegment2);
                        dist = origin.Location - pointOnSegment;
                        double distLen2 = dist.Length;
                        ConnectionLineSegment segmentAfter = new ConnectionLineSegment();
                        segmentAfter.Segment = axis.Segments[i2];
                        segmentAfter.StartPoint = pointOnSegment2;
                        ConnectionLineSegment next = segmentAfter;
                        next.Begin = pointOnSegment2;
                        if (missPart <= length2)
                        {
                            // The parameter missPart / length2 ends the piece missPart after the
                            // edge start. Pieces here always begin at the edge start.
                            Point hlp = GeomOperation.GetPointOnSegment(axis.Segments[i2], ref pointOnSegment2, missPart / length2);
                            next.End = hlp;
                        }
                        else
                        {
                            next.End = axis.Segments[i2].EndPoint;
                        }
                        connectionSegments.Add(next);
                        missPart -= length2;
                        i2++;
                    }
                }
            }

            // Opening edges only decide which of the remaining segments are dispatched. They do
            // not change prevSeg or add band pieces.
            foreach (IPolyLine2D pol in region.Openings)
            {
                axis = pol;
                lastPointOfN = pol.StartPoint;

                for (int idx = 0; idx < pol.Segments.Count; ++idx)
                {
                    if (crossed.Count == 0) break;

                    ISegment2D seg = axis.Segments[idx];

                    ISegment2D crossingesegment = null;

                    foreach (var item in crossed)
                    {
                        Point point = item.EndPoint;
                        if (GeomOperation.IsPointOnSegment(seg, ref lastPointOfN, ref point, 0.000001, out double t))
                        {
                            crossingesegment = item;
                            break;
                        }
                    }

                    if (crossingesegment != null)
                    {
                        if (GeomOperation.IsZero(Vector.CrossProduct(GeomOperation.GetTangentOnSegment(seg, ref lastPointOfN, 0.0), direction), Tolerance))
                        {
                            dispatched.Add(crossingesegment);
                        }
                        crossed.Remove(crossingesegment);
                    }

                    lastPointOfN = seg.EndPoint;
                }
            }

            // Iterates over a copy so that unmatched segments can be removed from each member's
            // own list.
            foreach (var line in segmentsByMember)
            {
                foreach (var seg in line.Value.ToList())
                {
                    if (!dispatched.Contains(seg)) line.Value.Remove(seg);
                }
            }

            IList<ConnectionLineSegment> finalsegments = BuildConnectionSegments(connectionSegments);

            // Half the width is passed as the snap distance used by AssignAbsolutePositions.
            double d = width / 2.0;
            AssignAbsolutePositions(finalsegments, addPositionsBySegment, d);
        }

        /// <summary>
        /// Converts each band piece into distances from the start of its outline segment, appending
        /// one AddPosition per piece. Pieces on the same segment share one list. Distances are
        /// straight-line lengths from StartPoint.
        /// </summary>
        internal static void AssignAbsolutePositions(IList<ConnectionLineSegment> segments, IDictionary<ISegment2D, IList<AddPosition>> addPositionsBySegment, double minSize)
        {
            foreach (var item in segments)
            {
                if (!addPositionsBySegment.TryGetValue(item.Segment, out var addPosList))
                {
                    addPosList = new List<AddPosition>();
                    addPositionsBySegment.Add(item.Segment, addPosList);
                }

                var vec = item.Begin - item.StartPoint;
                double dist = vec.Length;
                // A begin that lies exactly minSize from the segment start is snapped back to it.
                // Example: with minSize 0.25 and Begin 0.25 from the start, AbsBegin becomes 0.
                if (GeomOperation.IsEqual(dist, minSize, 0.000001)) dist -= minSize;

                vec = item.End - item.StartPoint;
                double distToEnd = vec.Length;
                vec = item.Segment.EndPoint - item.End;
                // An end that lies exactly minSize before the segment end is pushed out by
                // minSize, so AbsEnd reaches the segment end.
                if (GeomOperation.IsEqual(vec.Length, minSize, 0.000001)) distToEnd += minSize;

                AddPosition addPosition = new AddPosition();
                addPosition.AbsBegin = dist;
                addPosition.AbsEnd = distToEnd;
                addPosition.MinSize = minSize;

                addPosList.Add(addPosition);
            }
        }
    }
}
