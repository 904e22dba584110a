/*
 * Builds longitudinal regions for the component parts of a member, caps flange widths against
 * neighbouring parts, and detects when two sets of boundary points measure differently.
 * AddPartRegions pairs two equally long part lists by index, turns each part into a closed
 * quadrilateral between positions z1 and z2, and files it into a SortedRegions group found or
 * created in the shared polyLines list. ModifySimpleCssFlanges changes the parts of its list in
 * place. HasMismatchedRegions probes each point with a horizontal direction and returns true at
 * the first length that differs.
 */
using AnalysisModelMesher;
using CI.CrossSection;
using CI.Geometry2D;
using CI.GiCL2D;
using CI.Math;
using Prestress.Calculations.Curves2dData;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesign
{
    public static partial class Member3DHelper
    {
        /// <summary>
        /// Each part of simple yields one region; the same-index part of h only contributes the Yd
        /// value of a newly created group.
        /// </summary>
        private static void AddPartRegions(List<ComponentPart> simple, List<ComponentPart> h, Member1DElement m, double z1, double z2, List<SortedRegions> polyLines)
        {
            // Pairing is by index, so when the counts differ nothing is added at all.
            if (simple.Count == h.Count)
            {
                for (int j = 0; j < simple.Count; j++)
                {
                    ComponentPart part1 = simple[j];
                    ComponentPart part2 = h[j];

                    // Average of the start and end widths, e.g. 0.3 and 0.5 give 0.4; center
                    // becomes the group key Yc.
                    double center = (part1.WidthStart + part1.WidthEnd) / 2.0,
                        end = (part2.WidthStart + part2.WidthEnd) / 2.0;

                    // X is the longitudinal position and Y the part's left and right edge:
                    // (z1,YLStart) to (z2,YLEnd) to (z2,YREnd) to (z1,YRStart) and back to the
                    // start, closing the outline.
                    PolyLine2D polyLine = new PolyLine2D() { StartPoint = new Point(z1, part1.YLStart) };

                    polyLine.Segments.Add(new LineSegment2D(new Point(z2, part1.YLEnd)));
                    polyLine.Segments.Add(new LineSegment2D(new Point(z2, part1.YREnd)));
                    polyLine.Segments.Add(new LineSegment2D(new Point(z1, part1.YRStart)));
                    polyLine.Segments.Add(new LineSegment2D(new Point(z1, part1.YLStart)));

                    // Groups match on member reference, part number and a tolerant center
                    // comparison; an existing group keeps the Yd set when it was created.
                    SortedRegions polyLinesMemberExisting = polyLines.Find(x => x.Member == m && x.ComponentPartNo == part1.ComponentPartNo && Topology.IsEqual(x.Yc, center));
                    if (polyLinesMemberExisting == null)
                    {
                        SortedRegions newpolyLinesMember = new SortedRegions();
                        newpolyLinesMember.ComponentPartNo = part1.ComponentPartNo;
                        newpolyLinesMember.Yc = center;
                        newpolyLinesMember.Yd = end;
                        newpolyLinesMember.Member = m;
                        polyLinesMemberExisting = newpolyLinesMember;
                        polyLines.Add(polyLinesMemberExisting);
                    }
                    polyLinesMemberExisting.Regions.Add(new Region2D(polyLine));
                }
            }
        }

        /// <summary>
        /// The coefficient is clamped to 0..100. Every ordered pair is visited, including a part
        /// with itself, which changes nothing because both differences are zero. Widths can only
        /// shrink, and a width reduced early feeds later comparisons, so list order affects the
        /// result.
        /// </summary>
        public static void ModifySimpleCssFlanges(ref List<ComponentPart> simpleCss, double flangeCoeff)
        {
            flangeCoeff = System.Math.Max(flangeCoeff, 0);
            flangeCoeff = System.Math.Min(flangeCoeff, 100);
            foreach (ComponentPart cp in simpleCss)
            {
                foreach (ComponentPart cp2 in simpleCss)
                {
                    double cp1Min = System.Math.Min(cp.YLStart, cp.YRStart);
                    double cp1Max = System.Math.Max(cp.YLStart, cp.YRStart);

                    double cp2Min = System.Math.Min(cp2.YLStart, cp2.YRStart);
                    double cp2Max = System.Math.Max(cp2.YLStart, cp2.YRStart);

                    // When cp2 reaches below cp, its width is capped at cp's width plus twice the
                    // coefficient times the overhang: cp width 0.2, overhang 0.1 and coefficient 3
                    // give 0.2+2*3*0.1=0.8, so a width of 1.0 becomes 0.8.
                    if (Topology.IsLesser(cp2Min, cp1Min, 1e-6))
                    {
                        cp2.SetWidthStart(System.Math.Min(cp2.WidthStart, cp.WidthStart + 2 * flangeCoeff * System.Math.Abs(cp1Min - cp2Min)));
                    }
                    if (Topology.IsGreater(cp2Max, cp1Max, 1e-6))
                    {
                        cp2.SetWidthStart(System.Math.Min(cp2.WidthStart, cp.WidthStart + 2 * flangeCoeff * System.Math.Abs(cp1Max - cp2Max)));
                    }
                    // The same capping is repeated for the end section using the end edges and
                    // WidthEnd.
                    cp1Min = System.Math.Min(cp.YLEnd, cp.YREnd);
                    cp1Max = System.Math.Max(cp.YLEnd, cp.YREnd);

                    cp2Min = System.Math.Min(cp2.YLEnd, cp2.YREnd);
                    cp2Max = System.Math.Max(cp2.YLEnd, cp2.YREnd);
                    if (Topology.IsLesser(cp2Min, cp1Min, 1e-6))
                    {
                        cp2.SetWidthEnd(System.Math.Min(cp2.WidthEnd, cp.WidthEnd + 2 * flangeCoeff * System.Math.Abs(cp1Min - cp2Min)));
                    }
                    if (Topology.IsGreater(cp2Max, cp1Max, 1e-6))
                    {
                        cp2.SetWidthEnd(System.Math.Min(cp2.WidthEnd, cp.WidthEnd + 2 * flangeCoeff * System.Math.Abs(cp1Max - cp2Max)));
                    }
                }
            }
        }

        /// <summary>
        /// finalLines2 is indexed with the same i, so it must hold at least as many entries as
        /// finalLines1. Pairs that are null, have fewer than two points, or differ in point count
        /// are skipped.
        /// </summary>
        private static bool HasMismatchedRegions(List<ComponentPoints> finalLines1, List<ComponentPoints> finalLines2)
        {
            // Every probe uses the horizontal direction (1,0).
            Vector vector = new Vector(1, 0);
            for (int i = 0; i < finalLines1.Count; i++)
            {
                ComponentPoints points1 = finalLines1[i],
                                points2 = finalLines2[i];

                if (points1 != null && points1.Points != null && points1.Points.Count >= 2 && points2 != null && points2.Points != null && points2.Points.Count >= 2
                    && points1.Points.Count == points2.Points.Count)
                {
                    for (int j = 0; j < points1.Points.Count - 1; j++)
                    {
                        Point p1 = points1.Points[j];
                        // Each value is the summed length of the boundaries AccurateBoundaries
                        // returns through the point, rounded to 6 decimals; t1 and t2 come from
                        // the first polyline, t3 and t4 from the second.
                        double t1 = System.Math.Round(new List<IRegion2D>() { PolyLine2DHelper.AssemblePolyline(points1.PolyLine) }.AccurateBoundaries(ref p1, ref vector, true).Sum(x => x.Length), 6);
                        Point p2 = points1.Points[j + 1];
                        double t2 = System.Math.Round(new List<IRegion2D>() { PolyLine2DHelper.AssemblePolyline(points1.PolyLine) }.AccurateBoundaries(ref p2, ref vector, true).Sum(x => x.Length), 6);

                        Point p3 = points2.Points[j];
                        double t3 = System.Math.Round(new List<IRegion2D>() { PolyLine2DHelper.AssemblePolyline(points2.PolyLine) }.AccurateBoundaries(ref p3, ref vector, true).Sum(x => x.Length), 6);
                        Point p4 = points2.Points[j + 1];
                        double t4 = System.Math.Round(new List<IRegion2D>() { PolyLine2DHelper.AssemblePolyline(points2.PolyLine) }.AccurateBoundaries(ref p4, ref vector, true).Sum(x => x.Length), 6);

                        // A negligible length at any endpoint makes endpoint comparison useless,
                        // so both segments are instead probed at their midpoints, unrounded.
                        if (t1.IsNegligible() || t2.IsNegligible() || t3.IsNegligible() || t4.IsNegligible())
                        {
                            Point p = new Point((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
                            double res1 = new List<IRegion2D>() { PolyLine2DHelper.AssemblePolyline(points1.PolyLine) }.AccurateBoundaries(ref p, ref vector, true).Sum(x => x.Length);
                            Point p5 = new Point((p3.X + p4.X) / 2, (p3.Y + p4.Y) / 2);
                            double res2 = new List<IRegion2D>() { PolyLine2DHelper.AssemblePolyline(points2.PolyLine) }.AccurateBoundaries(ref p5, ref vector, true).Sum(x => x.Length);
                            if (!Topology.IsEqual(res1, res2, 1e-5))
                            {
                                return true;
                            }
                        }
                        else
                        {
                            // Otherwise the matching endpoints of both sets must agree within
                            // 1e-5.
                            if (!Topology.IsEqual(t1, t3, 1e-5) || !Topology.IsEqual(t2, t4, 1e-5))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            // Reached when no compared pair differs, including when finalLines1 is empty.
            return false;
        }
    }
}
