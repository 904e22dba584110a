/*
 * Provides geometry helpers for 2D member outlines: a tolerance-based comparison of two polylines,
 * and a merge that combines regions pairwise. TryMergeRegions takes each remaining region as a
 * seed and tries to combine it with every other region through a ClipperController. Before each
 * attempt, ExtractRegionPart passes the outline and holes of both regions through CreateOffset.
 * After the pairwise pass, the merged regions go through RemoveOverlappingPart. If several regions
 * are left, they may be swapped for one region from Region2DBuilder when the areas agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;
using CI.Mathematics;
using CI.Material.Concrete;
using CI.StructuralElements.Constructions;
using CI.StructuralElements.Geometry2D;

namespace SyneLin.DRDesign
{
    public static partial class Member2DHelper
    {
        /// <summary>
        /// Returns true only when both start points, the segment counts, every segment end point,
        /// every segment's runtime type and, for circular arcs, the arc centers all match within
        /// 1e-6. The same shape traced from a different start point or in reverse order returns
        /// false.
        /// </summary>
        internal static bool ArePolyLinesEquivalent(IPolyLine2D boundary, IPolyLine2D boundary1)
        {
            var p = boundary.StartPoint;
            System.Windows.Point start = new System.Windows.Point(p.X, p.Y);
            var p2 = boundary1.StartPoint;
            System.Windows.Point start1 = new System.Windows.Point(p2.X, p2.Y);

            if (!start.IsEqual(start1, 0.000001))
            {
                return false;
            }
            if (boundary.Segments.Count != boundary1.Segments.Count)
            {
                return false;
            }
            // Segments are compared by index, so the two polylines must list their segments in the
            // same order.
            for (int i = 0; i < boundary.Segments.Count; i++)
            {
                var p3 = boundary.Segments[i].EndPoint;
                var p4 = boundary1.Segments[i].EndPoint;

                var endpoint = new System.Windows.Point(p3.X, p3.Y);
                var endpoint1 = new System.Windows.Point(p4.X, p4.Y);

                if (!endpoint.IsEqual(endpoint1, 0.000001))
                {
                    return false;
                }
                if (boundary.Segments[i].GetType() != boundary1.Segments[i].GetType())
                {
                    return false;
                }
                // The end points already match at this point, so arcs are told apart only by their
                // centers.
                if (boundary.Segments[i] is CircularArcSegment2D)
                {
                    var arc1 = boundary.Segments[i] as CircularArcSegment2D;
                    var arc2 = boundary1.Segments[i] as CircularArcSegment2D;

                    var c1 = DRCadHelper.GetCenter(arc1);
                    double cx1 = c1.X;
                    var c = DRCadHelper.GetCenter(arc1);
                    System.Windows.Point p1 = new System.Windows.Point(cx1, c.Y);

                    var c2 = DRCadHelper.GetCenter(arc2);
                    double cx2 = c2.X;

                    var c3 = DRCadHelper.GetCenter(arc2);
                    System.Windows.Point center2 = new System.Windows.Point(cx2, c3.Y);

                    if (!p1.IsEqual(center2, 0.000001))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// An input of one region comes back as a new one-element list. An empty input skips the
        /// loop and returns an empty list.
        /// </summary>
        public static IList<IRegion2D> TryMergeRegions(IList<IRegion2D> regions)
        {
            if (regions.Count == 1)
                return regions.ToList();

            var result = new List<IRegion2D>();
            var remaining = regions.ToList();

            while (remaining.Count > 0)
            {
                // The first remaining region becomes the seed and leaves the pool. Regions
                // absorbed into it are also taken out of remaining, so they never start a group of
                // their own.
                var seed = remaining.FirstOrDefault();
                // This is a snapshot taken before any removals, so the seed is tried against every
                // region still in the pool when the pass starts.
                var others = remaining.ToList();
                others.Remove(seed);
                remaining.Remove(seed);
                var merger = new ClipperController(5, 10000000, true);
                merger.SubjectFillType = ClipperLib.PolyFillType.pftNonZero;
                merger.ClipFillType = ClipperLib.PolyFillType.pftNonZero;
                foreach (var other in others)
                {
                    int offset = 9;
                    IRegion2D offsetRegion = ExtractRegionPart(seed, offset);
                    IRegion2D offsetRegion2 = ExtractRegionPart(other, offset);
                    merger.AddRegion(offsetRegion.ConvertToPolyLine2D(), offsetRegion2);
                    // A merge counts only when the clip result is exactly one region. That region
                    // becomes the new seed, so later regions are tried against the grown shape.
                    if (merger.GetResult().Any())
                    {
                        var f = merger.GetResult();
                        if (f != null)
                        {
                            if (f.Count() == 1)
                            {
                                seed = f.ToList().FirstOrDefault();
                                bool b = remaining.Remove(other);
                            }
                        }
                    }
                    // The merger is cleared so that each pair starts from an empty clipper.
                    merger.RemoveRegions();

                }


                result.Add(seed);
            }

            foreach (var r in result)
            {
                r.RemoveOverlappingPart(r.GetAllSegmentsCount());
            }
            // Example: results with areas 4 and 6 and a selected region of area 10 give a
            // single-element list holding that selected region.
            if (result.Count > 1)
            {
                var check = Region2DBuilder.FindSelectedRegion(regions.ToList(), true, null, null);
                if (check != null)
                {
                    Region2DCharacteristics regCharacteristics = new Region2DCharacteristics();
                    double areaSum = 0;
                    foreach (var r in result)
                    {
                        var subRegionCharacteristics = regCharacteristics.GetCharacteristics(r);
                        areaSum += subRegionCharacteristics.Area;
                    }

                    var check_ = regCharacteristics.GetCharacteristics(check);
                    if (MathOperations.IsEqual(check_.Area, areaSum, 1E-6))
                    {
                        var res = new List<IRegion2D>();
                        res.Add(check);
                        return res;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Builds a new Region2D from the outline and from each polyline returned by
        /// GetHolesMinusContours, each passed through CreateOffset with the same offset. The input
        /// region is not changed.
        /// </summary>
        private static IRegion2D ExtractRegionPart(IRegion2D region, int offset)
        {
            Region2D region2D = new Region2D(CreateOffset(region.Outline, offset));
            IEnumerator<IPolyLine2D> enumerator = region.GetHolesMinusContours().GetEnumerator();
            // The try/finally with Dispose makes sure the enumerator is released even if
            // AddHoleBoundary throws.
            try
            {
                while (enumerator.MoveNext())
                {
                    IPolyLine2D current = enumerator.Current;
                    region2D.AddHoleBoundary(CreateOffset(current, offset));
                }
            }
            finally
            {
                if (enumerator != null)
                    enumerator.Dispose();
            }
            return region2D;
        }
    }
}
