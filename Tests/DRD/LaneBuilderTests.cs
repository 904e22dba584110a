using System.Windows;
using CI.Geometry2D;
using Singletons;
using SyneLin.DRDesign;
using Xunit;

namespace Tests.DRD
{
    public class LaneBuilderTests
    {
        private static PolyLine2D Rectangle(double x1, double y1, double x2, double y2)
        {
            var line = new PolyLine2D { StartPoint = new Point(x1, y1) };
            line.Segments.Add(new LineSegment2D(new Point(x2, y1)));
            line.Segments.Add(new LineSegment2D(new Point(x2, y2)));
            line.Segments.Add(new LineSegment2D(new Point(x1, y2)));
            line.Segments.Add(new LineSegment2D(new Point(x1, y1)));
            return line;
        }

        // wall 4 x 3 m (0..4, 0..3), optionally with an opening 0.5..1.5 x 1..2 m
        private static (DRMember2D, Wall2D) Member(bool opening)
        {
            var wall = new Wall2D
            {
                Region = opening
                    ? new Region2D(Rectangle(0, 0, 4, 3), new[] { (IPolyLine2D)Rectangle(0.5, 1, 1.5, 2) })
                    : new Region2D(Rectangle(0, 0, 4, 3)),
            };
            var member = new DRMember2D();
            member.Parts.Add(wall);
            return (member, wall);
        }

        // vertical concreting: strips 2 m wide (half of 4 m); a point 1.2 m up the plain wall sits in
        // the band 0..3, so the band height is 3 and the spacing 1.2 from the band's bottom
        [Fact]
        public void VerticalConcretingMeasuresFromTheBandBottom()
        {
            var (member, wall) = Member(opening: false);
            var lanes = new LaneBuilder(DirectionOfConcreting.DOCpCy, member, 4);

            Assert.Equal(1.2, lanes.MeasureSpacing(new Point(1, 1.2), wall, out double hp), 9);
            Assert.Equal(3, hp, 9);
            Assert.Equal(0.6, lanes.MeasureSpacing(new Point(3, 0.6), wall, out hp), 9);
            Assert.Equal(3, hp, 9);
        }

        // an opening cuts the strip through it into bands 0..1 and 2..3; a point in the opening has
        // no band; a horizontal concreting direction builds no strips and takes the mid of the top
        // length (4 m)
        [Fact]
        public void OpeningsSplitBandsAndOtherDirectionsTakeMidTopLength()
        {
            var (member, wall) = Member(opening: true);
            var lanes = new LaneBuilder(DirectionOfConcreting.DOCpCy, member, 4);

            Assert.Equal(0.5, lanes.MeasureSpacing(new Point(1, 2.5), wall, out double hp), 9);
            Assert.Equal(1, hp, 9);
            Assert.Equal(0, lanes.MeasureSpacing(new Point(1, 1.5), wall, out hp));
            Assert.Equal(0, hp);
            Assert.Equal(2.5, lanes.MeasureSpacing(new Point(3, 2.5), wall, out hp), 9);
            Assert.Equal(3, hp, 9);

            var flat = new LaneBuilder(DirectionOfConcreting.DOCpCz, member, 4);
            Assert.Empty(flat.LaneList);
            Assert.Equal(2, flat.MeasureSpacing(new Point(1, 2.5), wall, out hp), 9);
            Assert.Equal(4, hp, 9);
        }

        // a part's limits may be stored in either order; each end is widened by 0.1 mm and the
        // stored tuple itself is returned
        [Fact]
        public void RangeSetFindsPartsWithinTolerance()
        {
            var set = new RangeSet(0, 4);
            var first = System.Tuple.Create(1.0, 2.0);
            var swapped = System.Tuple.Create(3.5, 2.5);
            set.Parts.Add(first);
            set.Parts.Add(swapped);

            Assert.Same(first, set.FindPart(2.00005));
            Assert.Same(first, set.FindPart(0.99995));
            Assert.Same(swapped, set.FindPart(3));
            Assert.Null(set.FindPart(2.0002));
            Assert.Null(set.FindPart(3.6));
        }
    }
}
