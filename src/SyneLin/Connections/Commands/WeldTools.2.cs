/*
 * Adjusts welds against the plates they join, reading only the first segment of each weld polygon
 * and skipping welds[1] when gathering plates. PushWeldIntersections finds which gathered plates
 * hold both ends of that segment. For a matching two- or three-part weld it pushes the weld,
 * paired with the last pair's part, onto a shared stack. Otherwise it looks for a collinear edge
 * of the last plate that shares one end with the segment, and may pull the segment's free end in
 * to that edge's far end, changing the weld polygon in place. ReplaceWeldPlate swaps a weld's
 * plate for a coplanar, parallel part of the connected beam.
 */
using CI.BasicTypes;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
    public static partial class WeldTools
    {
        /// <summary>
        /// Only Item1 of lastPair is used; it becomes the part paired with currentWeld whenever the
        /// weld is pushed onto toAdd, and ConcurrentStack.Push can be called from several threads.
        /// </summary>
        private static void PushWeldIntersections(
                                IPlate lastPlate,
                                IWeld currentWeld,
                                Tuple<ICompoundConnectionPart, IWeld> lastPair,
                                ConcurrentStack<Tuple<ICompoundConnectionPart, IWeld>> toAdd)
        {
            // An empty welds array makes the index below throw.
            int count = currentWeld.welds.Length;
            // find plates that these welds lay in
            IWeldable p1 = currentWeld.welds[0];
            // welds[1] is left out, so a three-part weld yields welds[0] and welds[2].
            List<IWeldable> alreadyAddedPlates = new List<IWeldable>();
            alreadyAddedPlates.Add(p1);
            if (count > 2)
            {
                for (int j = 2; j < count; j++)
                {
                    alreadyAddedPlates.Add(currentWeld.welds[j]);
                }
            }

            // The as cast yields null for a segment that is not a line, and the next line would
            // then throw.
            var weldPolygonLineSegment = currentWeld.weldPolygon.segments.First() as ILineSegment3D;
            IPoint3D weldSegPt0 = weldPolygonLineSegment.StartPoint;
            IPoint3D weldSegPt1 = weldPolygonLineSegment.EndPoint;

            List<IPlate> plates = new List<IPlate>();
            for (int j = 0; j < alreadyAddedPlates.Count; j++)
            {
                IPlate p = alreadyAddedPlates[j] as IPlate;
                Vector3D normal = PlateTools.getNormalVector(GeomPrimitivesToWMConverter.getPlate(p));
                normal.Normalize();
                // Each end of the weld segment is tested against the plate polygon with the
                // tolerances 1e-05 and 0.0001.
                IntersectionResults res0 = CGAL3DOperations.intLineSegmentPlane(GeomPrimitivesToWMConverter.getPlate(p).polygon, weldSegPt0, 1e-05, 0.0001, false);
                IntersectionResults res1 = CGAL3DOperations.intLineSegmentPlane(GeomPrimitivesToWMConverter.getPlate(p).polygon, weldSegPt1, 1e-05, 0.0001, false);
                // preio and tanci are true when that end neither intersects nor lies in the plate.
                bool preio = res0 != IntersectionResults.IntersectionFound && res0 != IntersectionResults.Contained;
                bool tanci = res1 != IntersectionResults.IntersectionFound && res1 != IntersectionResults.Contained;
                // A plate counts only when both segment ends lie on it.
                if (!preio && !tanci)
                {
                    plates.Add(p);
                }
            }

            // For example, a two-part weld whose segment lies on welds[0] is pushed unchanged and
            // the edge search is skipped.
            if (count == 2 && plates.Count == 1)
            {
                toAdd.Push(Tuple.Create(lastPair.Item1, currentWeld));
                return;
            }
            else if (count == 3)
            {
                // A three-part weld is pushed only when both welds[0] and welds[2] hold the
                // segment.
                if (plates.Count == 2)
                {
                    toAdd.Push(Tuple.Create(lastPair.Item1, currentWeld));
                    return;
                }
            }

            // first segment of the weld
            ISegment3D lastWeldSegment = currentWeld.weldPolygon.segments.First();
            // Unit direction of the weld segment, compared below with each edge of lastPlate.
            Vector3D normal2 = getBoxPoint3D(lastWeldSegment.EndPoint) - getBoxPoint3D(lastWeldSegment.StartPoint);
            normal2.Normalize();

            using (var pointEnumerator = lastPlate.polygon.outerRing.GetEnumerator())
            {
                while (pointEnumerator.MoveNext())
                {
                    ISegment3D plateSegment = pointEnumerator.Current;
                    Vector3D normal1 = getBoxPoint3D(plateSegment.EndPoint) - getBoxPoint3D(plateSegment.StartPoint);
                    normal1.Normalize();
                    double diff = Math.Abs(Vector3D.DotProduct(normal2, normal1));
                    // An absolute dot product near 1 accepts edges running either way along the
                    // weld, since opposite directions give -1.
                    if (GeomUtils.AreEqual(diff, 1.0, 1e-05))
                    {
                        IPoint3D outIpoint = null;
                        bool found = plateSegment.getIPointAt(0.5, out outIpoint);

                        // A plane through the edge midpoint, normal to the edge, meets the weld
                        // line at the point level with that midpoint; a zero distance between them
                        // means both segments lie on one line.
                        Plane3D pl = new Plane3D();
                        pl.setOrigin(getBoxPoint3D(outIpoint));
                        pl.setPlaneNormalVect(normal1);

                        LineSegment3D ls = lastWeldSegment as LineSegment3D;
                        IPoint3D asfg = getIPoint3D(pl.getIntersectionPoint(ls));
                        // E.g. edge (0,0,0)-(2,0,0) has midpoint (1,0,0); a weld on y=0.5 meets
                        // the plane at (1,0.5,0), giving distance 0.5, so the edge is passed over
                        // unless GapTolerance allows 0.5.
                        double dist = outIpoint.distance3D(asfg);

                        if (GeomUtils.AreEqual(dist, 0, GapTolerance))
                        {

                            Point3D segPt0 = getBoxPoint3D(ls.FromPoint);
                            Point3D segPt1 = getBoxPoint3D(ls.ToPoint);

                            Point3D otherWeldPt0 = getBoxPoint3D(plateSegment.StartPoint);
                            Point3D otherWeldPt1 = getBoxPoint3D(plateSegment.EndPoint);

                            // Parameters of both weld ends relative to the plate edge, passed to
                            // the range test below.
                            double num1 = parametricPointLine(ref otherWeldPt0, ref otherWeldPt1, ref segPt0);
                            double num2 = parametricPointLine(ref otherWeldPt0, ref otherWeldPt1, ref segPt1);

                            bool inRange = FloatOperations.GreaterOrEqual(0.0, 1.0, num1, 1E-06);
                            bool inRange1 = FloatOperations.GreaterOrEqual(0.0, 1.0, num2, 1E-06);

                            // This return ends the whole method, not just this edge, so no later
                            // edge is examined.
                            if (inRange && inRange1)
                            {
                                return;
                            }

                            // plateSegEnds holds the weld segment's ends and weldSegEnds the plate
                            // edge's ends; the matching below relies on this assignment.
                            IPoint3D[] plateSegEnds = new IPoint3D[] {ls.FromPoint, ls.ToPoint};
                            IPoint3D[] weldSegEnds = new IPoint3D[] { plateSegment.StartPoint, plateSegment.EndPoint };

                            // Keeps each edge end whose coordinates match either weld end.
                            IEnumerable<IPoint3D> commonPoints = weldSegEnds.Where(p => p.isSameByCoords(plateSegEnds));
                            bool hasCommonPoint = commonPoints.Any();

                            // Edges sharing no end, or both ends, with the weld leave it
                            // unchanged.
                            if (commonPoints.Count() == 1)
                            {
                                // with one common point the free end of the weld segment is moved to the other end of the plate edge, if that shortens the weld
                                IPoint3D commonPoint = commonPoints.First();
                                // Reference inequality picks the edge end object that is not the
                                // common one.
                                IPoint3D otherSegmentPoint = weldSegEnds.First(x => x != commonPoint);
                                // The weld end not at the common point is its free end; null when
                                // both weld ends match that point.
                                IPoint3D pointToButPut = plateSegEnds.FirstOrDefault(x => !x.isSameByCoords(commonPoint));

                                if (pointToButPut != null)
                                {
                                    // ls1 is again the polygon's first segment, so setting its
                                    // points changes the weld itself.
                                    var ls1 = currentWeld.weldPolygon.segments.First() as LineSegment3D;
                                    double weldSegmentLength = ls1.getLength();
                                    // The free-end test uses GapTolerance, while the matching
                                    // above uses isSameByCoords without a tolerance argument.
                                    bool atStart = pointToButPut.isSameByCoords(lastWeldSegment.StartPoint, GapTolerance);

                                    if (atStart)
                                    {
                                        Plane3D pl2 = new Plane3D();
                                        pl2.setOrigin(getBoxPoint3D(otherSegmentPoint));
                                        pl2.setPlaneNormalVect(normal1);

                                        // k is the plate edge's other end projected onto the weld
                                        // segment's line. It replaces the free end only if the
                                        // segment comes out shorter than before.
                                        IPoint3D k = getIPoint3D(pl2.getIntersectionPoint(ls1));
                                        Vector3D interseVect = getBoxPoint3D(ls1.ToPoint) - getBoxPoint3D(k);
                                        // E.g. a weld (0,0,0)-(5,0,0) of length 5 with k at
                                        // (2,0,0): 5-2=3 < 5, so FromPoint becomes (2,0,0); k at
                                        // (-1,0,0) gives 6 and no change.
                                        if (interseVect.Length < weldSegmentLength)
                                        {
                                            ls1.FromPoint = k;
                                        }
                                    }
                                    else
                                    {
                                        // Mirror case: the free end is the weld's end point, so
                                        // the kept end is FromPoint and k may replace ToPoint.
                                        Plane3D pl2 = new Plane3D();
                                        pl2.setOrigin(getBoxPoint3D(otherSegmentPoint));
                                        pl2.setPlaneNormalVect(normal1);

                                        IPoint3D k = getIPoint3D(pl2.getIntersectionPoint(ls1));

                                        // Measured from the kept start, so ToPoint moves only when
                                        // the weld gets shorter.
                                        Vector3D interseVect = getBoxPoint3D(ls1.FromPoint) - getBoxPoint3D(k);
                                        if (interseVect.Length < weldSegmentLength)
                                        {
                                            ls1.ToPoint = k;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each gathered plate that holds both ends of the weld's first segment, looks through
        /// the beam's parts for another plate in the same plane and writes it into the weld's plate
        /// slot.
        /// </summary>
        private static void ReplaceWeldPlate(IWeld weld, IConnectedBeam connectedBeam)
        {
            int count = weld.welds.Length;
            // find plates that these welds lay in
            IWeldable p1 = weld.welds[0];
            // Reading welds[1] makes this throw for welds with fewer than two parts.
            IWeldable p2 = weld.welds[1];

            List<IWeldable> alreadyAddedPlates = new List<IWeldable>();
            alreadyAddedPlates.Add(p1);
            if (count > 2)
            {
                for (int j = 2; j < count; j++)
                {
                    alreadyAddedPlates.Add(weld.welds[j]);
                }
            }

            ILineSegment3D weldPolygonLineSegment = weld.weldPolygon.segments.First() as ILineSegment3D;
            IPoint3D weldSegPt0 = weldPolygonLineSegment.StartPoint;
            IPoint3D weldSegPt1 = weldPolygonLineSegment.EndPoint;

            for (int j = 0; j < alreadyAddedPlates.Count; j++)
            {
                IPlate p = alreadyAddedPlates[j] as IPlate;
                Vector3D normal = PlateTools.getNormalVector(GeomPrimitivesToWMConverter.getPlate(p));
                normal.Normalize();

                IntersectionResults res0 = CGAL3DOperations.intLineSegmentPlane(GeomPrimitivesToWMConverter.getPlate(p).polygon, weldSegPt0, 1e-05, 0.0001, false);
                IntersectionResults res1 = CGAL3DOperations.intLineSegmentPlane(GeomPrimitivesToWMConverter.getPlate(p).polygon, weldSegPt1, 1e-05, 0.0001, false);
                bool preio = res0 != IntersectionResults.IntersectionFound && res0 != IntersectionResults.Contained;
                bool tanci = res1 != IntersectionResults.IntersectionFound && res1 != IntersectionResults.Contained;
                // Same containment test as in PushWeldIntersections: both segment ends must lie on
                // p.
                if (!preio && !tanci)
                {
                    foreach (var plate in connectedBeam.connectedBeamParts)
                    {
                        // Skips parts already among the gathered plates and the weld's second
                        // part.
                        if (!alreadyAddedPlates.Contains(plate) && plate != p2)
                        {
                            Vector3D normal1 = PlateTools.getNormalVector(GeomPrimitivesToWMConverter.getPlate(plate));
                            normal1.Normalize();
                            double er = Math.Abs(Vector3D.DotProduct(normal, normal1));
                            // The candidate's plane origin must lie within 1e-09 of p's plane, a
                            // much tighter bound than the GapTolerance used for the parallel test.
                            bool b2 = FloatOperations.LessOrEqual(
                                PlateTools.getDistanceFromPlane(
                                       GeomPrimitivesToWMConverter.getPlate(p),
                                       getIPoint3D(GeomPrimitivesToWMConverter.getPlate(plate).pln.origin)),
                                1e-09);
                            if (b2)
                            {
                                // Parallel normals together with the origin check mean the
                                // candidate lies in p's plane.
                                if (GeomUtils.AreEqual(er, 1.0, GapTolerance))
                                {
                                    // With two parts welds[0] is the only gathered plate, so it is
                                    // replaced directly.
                                    if (count == 2)
                                    {
                                        weld.welds[0] = plate;
                                        break;
                                    }
                                    else if (count == 3)
                                    {
                                        // Reference comparison finds which of slots 0 and 2 holds
                                        // p; if neither does, nothing changes but the search still
                                        // stops.
                                        if ((weld.welds[0] as IPlate) == p)
                                        {
                                            weld.welds[0] = plate;
                                        }
                                        else if ((weld.welds[2] as IPlate) == p)
                                        {
                                            weld.welds[2] = plate;
                                        }
                                        // Only the first matching part is used for each p; for
                                        // welds of more than three parts nothing is replaced and
                                        // the search goes on.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
