/*
 * Splits the walls of a design member into strips of equal width along X. For each strip it
 * records the Y spans that a vertical line through the strip's centre crosses, then uses those
 * spans to measure where a point sits within its span. The constructor builds the strips only for
 * the DOCmCy and DOCpCy directions. MeasureSpacing looks up the strip by the point's X and the
 * span by its Y, while other directions use the member part's top length instead.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using SyneLin.DRDesign;
using CI.Geometry2D;
using CI.Geometry3D;
using System.Windows.Media.Media3D;
using CI.Math;

namespace Singletons
{
    internal class LaneBuilder
    {
        /// <summary>
        /// Set at construction; it decides both whether lanes are built and which branch
        /// MeasureSpacing takes.
        /// </summary>
        DirectionOfConcreting directionOfConcreting;
        DRMember2D drMember;

        /// <summary>
        /// l is halved to give the lane width, so l = 4 makes lanes 2 wide; for any other direction
        /// LaneList stays empty.
        /// </summary>
        public LaneBuilder(DirectionOfConcreting c, DRMember2D mem, double l)
        {
            directionOfConcreting = c;
            drMember = mem;
            LaneList = new List<RangeSet>();
            if (c == DirectionOfConcreting.DOCmCy || c == DirectionOfConcreting.DOCpCy)
                CalculateLanes(l / 2);
        }

        /// <summary>
        /// Returns the distance from the lower end of the span holding p up to p.Y, and sets Hp to
        /// that span's length; for a span (2, 6) and p.Y = 3.5 it returns 1.5 with Hp = 4. If no
        /// lane or span contains p, both stay 0.
        /// </summary>
        public double MeasureSpacing(Point p, MemberPart2D m, out double Hp)
        {
            double rX = 0;
            Hp = 0;
            if (directionOfConcreting == DirectionOfConcreting.DOCpCy || directionOfConcreting == DirectionOfConcreting.DOCmCy)
            {
                RangeSet item = FindLaneAt(p.X);
                if (item != null)
                {
                    var lane = item.FindPart(p.Y);
                    if (lane != null)
                    {
                        Hp = lane.Item2 - lane.Item1;

                        if (directionOfConcreting == DirectionOfConcreting.DOCmCy)
                            rX = p.Y - lane.Item1;
                        else
                            rX = p.Y - lane.Item1;
                    }
                }
            }
            else
            {
                // Outside the lane directions the whole top length of m is the height, and the
                // point is taken at its middle.
                Hp = m.GetTopLenght();
                rX = Hp / 2;
            }
            return rX;
        }

        /// <summary>
        /// Returns the first lane whose bounds contain the value within 0.0001, or null; a value on
        /// the shared edge of two neighbouring lanes matches the earlier one.
        /// </summary>
        public RangeSet FindLaneAt(double y)
        {
            foreach (var l in LaneList)
            {
                if (Doubles.IsGreaterOrEqual(y, l.X1, 0.0001))
                {
                    if (Doubles.IsLessOrEqual(y, l.X2, 0.0001))
                    {
                        return l;
                    }
                }
            }
            return null;
        }

        public IList<RangeSet> LaneList { get; internal set; }

        void CalculateLanes(double delta)
        {
            // Without any wall no lanes are made, so MeasureSpacing later returns 0 for both
            // outputs.
            if (drMember.Items.OfType<SyneLin.DRDesign.Wall2D>().FirstOrDefault() == null)
                return;

            double minY = 0;
            double maxY = 0;
            double minX = 0;
            double maxX = 0;

            bool first = true;
            foreach (var w in drMember.Items.OfType<SyneLin.DRDesign.Wall2D>())
            {
                if (first)
                {
                    minY = w.Region.Outline.GetBound().TopLeft.Y;
                    maxY = w.Region.Outline.GetBound().BottomLeft.Y;
                    minX = w.Region.Outline.GetBound().BottomLeft.X;
                    maxX = w.Region.Outline.GetBound().BottomRight.X;
                }
                else
                {
                    minY = Math.Min(minY, w.Region.Outline.GetBound().TopLeft.Y);
                    maxY = Math.Max(maxY, w.Region.Outline.GetBound().BottomLeft.Y);
                    minX = Math.Min(minX, w.Region.Outline.GetBound().BottomLeft.X);
                    maxX = Math.Max(maxX, w.Region.Outline.GetBound().BottomRight.X);
                }
                first = false;
            }
            // The last lane can reach past maxX: with minX 0, maxX 3 and delta 1 this makes four
            // lanes, the last spanning 3 to 4.
            for (double x = minX; x <= maxX; x += delta)
            {
                var l = new RangeSet(x, x + delta);
                this.LaneList.Add(l);

                // The probe starts 1 unit below minY and its vector spans maxY - minY + 2, so it
                // overshoots the walls by one unit at each end.
                Point p1 = new Point(x + delta / 2, minY - 1);
                Vector v = new Vector(0, maxY - minY + 2);

                // Both sets treat Y values within 0.0001 as equal, so a crossing found twice, such
                // as at a vertex shared by two segments, is stored once.
                HashSet<double> tmpIn = new HashSet<double>(new CI.DoubleEqualityComparer(0.0001));
                HashSet<double> tmpOut = new HashSet<double>(new CI.DoubleEqualityComparer(0.0001));

                foreach (var w in drMember.Items.OfType<SyneLin.DRDesign.Wall2D>())
                {
                    // p2 carries the start of the current segment and moves to each line segment's
                    // end; segments of other types are not tested.
                    Point p2 = w.Region.Outline.StartPoint;
                    foreach (var s in w.Region.Outline.Segments)
                    {
                        var ls = s as CI.Geometry2D.LineSegment2D;
                        if (ls != null)
                        {
                            Point ipoint = new Point();
                            IntersectionInfo er = CIMath.LineIntersection(p1, v, p2, ls.EndPoint - p2, ref ipoint, 1e-12);
                            if (er == IntersectionInfo.PointOnLine || er == IntersectionInfo.PointInside ||
                                er == IntersectionInfo.Intersection)
                            {
                                if (tmpIn.Contains(ipoint.Y))
                                {
                                    // A Y already recorded is removed when the repeat is a
                                    // PointInside result on any segment but the outline's last;
                                    // otherwise it stays once.
                                    if (w.Region.Outline.Segments.Last() != s && er == IntersectionInfo.PointInside)
                                    {
                                        tmpIn.Remove(ipoint.Y);
                                    }
                                }
                                else
                                    tmpIn.Add(ipoint.Y);
                            }
                            p2 = ls.EndPoint;
                        }
                    }
                    // Openings are probed the same way into tmpOut, whose values join tmpIn after
                    // each wall so that opening edges split the wall spans.
                    foreach (var pline in w.Region.Openings)
                    {
                        p2 = pline.StartPoint;
                        foreach (var s in pline.Segments)
                        {
                            var ls = s as CI.Geometry2D.LineSegment2D;
                            if (ls != null)
                            {
                                Point ipoint = new Point();
                                IntersectionInfo er = CIMath.LineIntersection(p1, v, p2, ls.EndPoint - p2, ref ipoint, 1e-12);
                                if (er == IntersectionInfo.PointOnLine || er == IntersectionInfo.PointInside ||
                                    er == IntersectionInfo.Intersection)
                                {
                                    if (tmpOut.Contains(ipoint.Y))
                                    {
                                        if (pline.Segments.Last() != s && er == IntersectionInfo.PointInside)
                                        {
                                            bool r1 = tmpOut.Remove(ipoint.Y);
                                        }
                                    }
                                    else
                                        tmpOut.Add(ipoint.Y);
                                }
                                p2 = ls.EndPoint;
                            }
                        }
                    }

                    // tmpOut is not reset between walls; re-adding its values changes nothing
                    // because tmpIn already holds them.
                    foreach (var tmp in tmpOut)
                        tmpIn.Add(tmp);
                }

                var list = tmpIn.OrderBy(c => c).ToList();
                for (int i = 0; i < list.Count - 1; i += 2)
                {
                    // When exactly three values remain, the middle one is skipped: five values a
                    // to e give the parts (a, b) and (c, e), while an even count keeps every pair.
                    if (i + 2 == list.Count - 1)
                        l.Parts.Add(new Tuple<double, double>(list[i], list[i + 2]));
                    else
                        l.Parts.Add(new Tuple<double, double>(list[i], list[i + 1]));
                }
            }
        }

    }
}
