/*
 * Estimates a clearance-based spacing for a region from the gaps between its boundary vertices and
 * the outline and opening edges facing them. ComputeClearanceDistance measures each opening vertex
 * against the outline and the other openings. It then measures each outline vertex against the
 * outline's own edges, using ExtractOutlinePoints to fold in grid point lines when there are any.
 * UpdateClosestVisibleDistance and UpdateMinimumPointDistance lower a running minimum passed in
 * and returned. ChunkPointList splits point lines into chunks of about twelve points.
 */
using AnalysisModel;
using AnalysisModelMesher;
using CI;
using CI.Geometry2D;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// iiidiv is a 1-based segment index into regionLine and must be at least 1. On an empty
        /// list the start of that segment is seeded first, then its end point is added unless
        /// present, and seg.EndPoint is always appended, even as a duplicate.
        /// </summary>
        void AppendPolyLinePoints(List<IdaComPoint2D> points, ISegment2D seg, IPolyLine2D regionLine, int iiidiv)
        {

            if (points.Count() == 0)
            {
                // For the first segment the polyline's StartPoint is its start; otherwise the
                // previous segment's end point is.
                if (iiidiv - 1 == 0)
                {
                    points.Add(regionLine.StartPoint);
                }
                else
                {
                    var reg1 = regionLine.Segments[iiidiv - 2].EndPoint;
                    points.Add(reg1);
                }

            }
            var reg = regionLine.Segments[iiidiv - 1].EndPoint;
            if (!points.Contains(reg))
            {
                points.Add(reg);
            }

            points.Add(seg.EndPoint);

        }

        /// <summary>
        /// Flattens the chunks of every input line into one list, keeping the order of lines and
        /// chunks.
        /// </summary>
        List<List<IdaComPoint2D>> SubdividePaths(List<List<IdaComPoint2D>> gridLinesRaw)
        {
            List<List<IdaComPoint2D>> gridLinesRawrev = new();
            foreach (var line in gridLinesRaw)
            {

                var gridgroups = ChunkPointList(line);
                gridLinesRawrev.AddRange(gridgroups);
            }
            return gridLinesRawrev;

        }
        List<List<IdaComPoint2D>> ChunkPointList(List<IdaComPoint2D> hlc)
        {
            // divide points into parts of roughly equal size, about 12 points each
            double mult = hlc.Count() / 12.0;
            // Ceiling gives the chunk count and the division gives a fractional chunk size; for 30
            // points, 30/12=2.5 gives 3 chunks of size 10.
            mult = System.Math.Ceiling(mult);
            mult = hlc.Count() / mult;

            double mult2 = mult;
            List<List<IdaComPoint2D>> gridLinesRawrev = new();
            List<IdaComPoint2D> headLocations = new();
            for (int i = 0; i < hlc.Count; i++)
            {
                // With size 10, indices 0-9 go in and index 10 closes the first chunk with 11
                // points; mult becomes 20, so chunks hold 11, 10 and 9 points with no point
                // shared.
                if (i < mult)
                {
                    headLocations.Add(hlc[i]);
                }
                else
                {
                    headLocations.Add(hlc[i]);
                    gridLinesRawrev.Add(headLocations);
                    headLocations = new();

                    mult += mult2;
                }
            }
            // The open chunk is a new list, so it is appended here; an empty input gives NaN
            // sizes, skips the loop and returns one empty chunk.
            if (!(gridLinesRawrev.Contains(headLocations)))
            { gridLinesRawrev.Add(headLocations); }
            return gridLinesRawrev;

        }


        /// <summary>
        /// Returns the smaller of iiidiv and a quarter of the smallest clearance found; for
        /// iiidiv=0.5 and clearance 1.2, 2 is not below 1.2, so 0.3 is returned. If no distance is
        /// found the minimum stays at MaxValue and iiidiv comes back.
        /// </summary>
        private double ComputeClearanceDistance(IRegion2D regionLine, double iiidiv, List<List<IdaComPoint2D>> gridLinesRaw)
        {
            double distToMeshpoint = double.MaxValue;

            var pointInsideRegion = new PointInsideRegion2D(regionLine);

            foreach (var gl in regionLine.Openings)
            {      // foreach border

                for (int j = 0; j < gl.Segments.Count; j++)
                {
                    IdaComPoint2D reg1 = gl.Segments[j].EndPoint;
                    distToMeshpoint = UpdateClosestVisibleDistance(regionLine.Outline, reg1, distToMeshpoint, pointInsideRegion);
                    distToMeshpoint = UpdateMinimumPointDistance(regionLine.Outline, reg1.ToPoint(), distToMeshpoint);
                    // Every other opening is also measured, so gaps between openings count, not
                    // just gaps to the outline.
                    foreach (var gl1 in regionLine.Openings)
                    {
                        if (gl1 != gl)
                        {
                            distToMeshpoint = UpdateClosestVisibleDistance(gl1, reg1, distToMeshpoint, pointInsideRegion);
                            distToMeshpoint = UpdateMinimumPointDistance(gl1, reg1.ToPoint(), distToMeshpoint);
                        }
                    }
                }

            }

            IPolyLine2D gl2 = null;
            if (gridLinesRaw.Count() > 0)
            {
                // Outline stretches covered by grid lines are reduced to those lines' end points,
                // and Distinct drops repeated points before the polygon is built.
                gl2 = new PolyLine2D(new Polygon2D(ExtractOutlinePoints(regionLine.Outline, gridLinesRaw).Distinct().ToList()));

                // Later visibility tests use this rebuilt outline alone, without openings.
                pointInsideRegion = new PointInsideRegion2D(new Region2D(gl2));
            }
            else { gl2 = regionLine.Outline; }
            // foreach borderline
            for (int j = 0; j < gl2.Segments.Count; j++)
            {
                IdaComPoint2D reg1 = gl2.Segments[j].EndPoint;
                distToMeshpoint = UpdateClosestVisibleDistance(gl2, reg1, distToMeshpoint, pointInsideRegion);
            }

            if (iiidiv * 4 < distToMeshpoint)
            {
                return iiidiv;
            }
            return distToMeshpoint / 4;
        }

        private List<Point> ExtractOutlinePoints(IPolyLine2D regionLine, List<List<IdaComPoint2D>> gridLinesRaw)
        {


            List<Point> mP = new List<Point>();
            var pta = regionLine.StartPoint;
            List<IdaComPoint2D> headLocationsX1X2 = null;
            for (int j = 0; j < regionLine.Segments.Count; j++)
            {

                // Takes the first grid line, in list order, that contains the current vertex
                // without ending at it.
                headLocationsX1X2 = gridLinesRaw.Find(e => e.Contains(pta) && !pta.Equals(e.LastOrDefault()));
                if (headLocationsX1X2 != null)
                {
                    // x1x2 line
                    mP.Add(headLocationsX1X2.FirstOrDefault().ToPoint());
                    mP.Add(headLocationsX1X2.LastOrDefault().ToPoint());


                    // Jumps to the segment that ends at the grid line's last point, so the loop's
                    // increment continues past the covered stretch.
                    j = regionLine.Segments.IndexOf(regionLine.Segments.FirstOrDefault(e => e.EndPoint.Equals(headLocationsX1X2.LastOrDefault())));
                    pta = headLocationsX1X2.LastOrDefault();
                }
                else
                {
                    // The vertex added is the start of segment j; the walk then moves to that
                    // segment's end.
                    mP.Add(pta);
                    pta = regionLine.Segments[j].EndPoint;
                }


            }

            return mP;

        }


        //calculates distance from all points in line to gridPoint
        private double UpdateMinimumPointDistance(IPolyLine2D regionLine, Point reg1, double distToMeshpoint)
        {
            // Only segment end points are measured, never the points between them.
            for (int j = 0; j < regionLine.Segments.Count; j++)
            {
                Point reg2 = regionLine.Segments[j].EndPoint;
                distToMeshpoint = Math.Min(distToMeshpoint, reg1.Distance(reg2));
            }

            return distToMeshpoint;
        }

        //calculates distance from all polyline to gridpoint
        private double UpdateClosestVisibleDistance(IPolyLine2D regionLine, IdaComPoint2D reg1, double distToMeshpoint, PointInsideRegion2D pointInsideRegion)
        {
            for (int i = 0; i < regionLine.Segments.Count; i++)
            {

                IdaComPoint2D p1n;
                IdaComPoint2D p2n;
                if (i == 0)
                {
                    p1n = regionLine.StartPoint;
                    p2n = regionLine.Segments[i].EndPoint;
                }
                else
                {
                    p1n = regionLine.Segments[i - 1].EndPoint;
                    p2n = regionLine.Segments[i].EndPoint;
                }
                // Segments touching the measured vertex are skipped, since their distance would be
                // zero.
                if (!Equals(reg1, p1n))
                {
                    if (!Equals(reg1, p2n))
                    {


                        double fDist;
                        if (TryFindRayHit(p1n.ToPoint(), p2n.ToPoint(), reg1.ToPoint(), pointInsideRegion, out fDist))
                        {
                            distToMeshpoint = Math.Min(fDist, distToMeshpoint);
                        }
                    }
                }
            }

            return distToMeshpoint;
        }



        /// <summary>
        /// fDist is always set to the distance from cp1 to the infinite line through p1 and p2; the
        /// result is true only when the perpendicular foot lies on the segment and the probe test
        /// accepts it.
        /// </summary>
        private bool TryFindRayHit(Point p1, Point p2, Point cp1, PointInsideRegion2D pointInsideRegion, out double fDist)
        {
            Vector q = (p2 - p1);
            // Unit normal turned clockwise from the segment direction; moving cp1 by fDist along
            // it reaches the line when cp1 lies on the other side.
            Vector vn = new Vector(q.Y, -q.X);
            vn.Normalize();

            fDist = GeomTools2D.LineToPointDistance(ref p1, ref q, ref cp1);
            Vector vGrid = fDist * vn;
            Point ptGrid1 = cp1 + vGrid;
            if (MathHelper.IsPointOnSegment(ref ptGrid1, ref p1, ref p2, 1e-05))
            {
                if (IsRayUnobstructed(vGrid, ptGrid1, pointInsideRegion))
                {
                    return true;
                }

            }
            // Tries the opposite side of the line.
            vn.Negate();
            vGrid = fDist * vn;
            ptGrid1 = cp1 + vGrid;

            return MathHelper.IsPointOnSegment(ref ptGrid1, ref p1, ref p2, 1e-05) && IsRayUnobstructed(vGrid, ptGrid1, pointInsideRegion);
        }
        private bool IsRayUnobstructed(Vector vn, Point cg, PointInsideRegion2D pointInsideRegion)
        {
            // Vector is a struct, so normalizing here does not change the caller's value.
            vn.Normalize();
            vn = vn * 1000;
            Point cp2 = cg + vn;
            Vector c = new Vector(vn.Y, -vn.X);
            c.Normalize();
            c = c * 1000;
            Point ptGrid1 = cp2 + c;
            Point ptGrid2 = cp2 + vn;


            // Probes 1000 units past the foot point, one offset sideways by 1000 and one a further
            // 1000 along; the hit is accepted when either probe lies outside the region.
            if (!pointInsideRegion.IsPointInside(ref ptGrid1, 1e-12) || !pointInsideRegion.IsPointInside(ref ptGrid2, 1e-12))
            {
                return true;
            }

            return false;
        }
    }
}
