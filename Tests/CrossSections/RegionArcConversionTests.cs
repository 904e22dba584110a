using System.Windows;
using CI.Geometry2D;
using PrideZa.CssData.Conversion;
using PrideZa.CssData.Shapes;
using Xunit;

namespace Tests.CrossSections
{
    public class RegionArcConversionTests
    {
        // a large arc with sweep 0 in an opening: chord (1,0)->(0,1), radius 1; flags unequal keep
        // the sagitta sqrt(1 - 1/2) on the normal side, centre (0,0); sweep 0 runs with decreasing
        // angle from 2 pi down to pi/2, the middle at 5/4 pi: (-sqrt 1/2, -sqrt 1/2). Coming back
        // the arc is large (270 deg) and anticlockwise as drawn, so flags 1 and 0 again
        [Fact]
        public void LargeArcWithSweepZeroInAnOpeningKeepsItsFlagsBothWays()
        {
            var outline = new Polyline(new Point2D(-2, -2), new PolylineSegment[] { new LineSegment(new Point2D(2, -2)), new LineSegment(new Point2D(2, 2)), new LineSegment(new Point2D(-2, -2)) });
            var opening = new Polyline(new Point2D(1, 0), new PolylineSegment[] { new CircularArcSegment(new Point2D(0, 1), 1.0, 1, 0), new LineSegment(new Point2D(1, 0)) });
            var region = new PrideZa.CssData.Shapes.Region(outline, new[] { opening }, 10.0);

            IRegion2D model = region.ToIRegion2D();

            Assert.Equal(3, model.Outline.Segments.Count);
            var hole = Assert.Single(model.Openings);
            Assert.Equal(new Point(1, 0), hole.StartPoint);
            var arc = Assert.IsType<CircularArcSegment2D>(hole.Segments[0]);
            double h = System.Math.Sqrt(0.5);
            Assert.Equal(-h, arc.Point.X, 9);
            Assert.Equal(-h, arc.Point.Y, 9);

            var back = model.ToRegion();

            var backHole = Assert.Single(back.Openings);
            var backArc = Assert.IsType<CircularArcSegment>(backHole.Segments[0]);
            Assert.Equal(1.0, backArc.Radius, 9);
            Assert.Equal(1, backArc.LargeArcFlag);
            Assert.Equal(0, backArc.SweepFlag);
            Assert.Equal(new Point2D(0, 1), backArc.EndPoint);
        }

        // a radius shorter than half the chord is raised to it: (0,0)->(4,0) with radius 1 becomes
        // the half circle of radius 2 about (2,0); sweep 1, increasing angle from pi to 2 pi, the
        // middle at 3/2 pi: (2,-2); coming back the radius is 2
        [Fact]
        public void TooSmallRadiusBecomesAHalfCircleOverTheChord()
        {
            var outline = new Polyline(new Point2D(0, 0), new PolylineSegment[] { new CircularArcSegment(new Point2D(4, 0), 1.0, 0, 1), new LineSegment(new Point2D(0, 0)) });
            var region = new PrideZa.CssData.Shapes.Region(outline, new Polyline[0], 5.0);

            IRegion2D model = region.ToIRegion2D();

            var arc = Assert.IsType<CircularArcSegment2D>(model.Outline.Segments[0]);
            Assert.Equal(2.0, arc.Point.X, 9);
            Assert.Equal(-2.0, arc.Point.Y, 9);

            var backArc = Assert.IsType<CircularArcSegment>(model.ToRegion().Outline.Segments[0]);
            Assert.Equal(2.0, backArc.Radius, 9);
            Assert.Equal(1, backArc.SweepFlag);
        }
    }
}
