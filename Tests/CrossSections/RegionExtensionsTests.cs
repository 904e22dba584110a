using System.Linq;
using System.Windows;
using CI.Geometry2D;
using PrideZa.CssData.Conversion;
using PrideZa.CssData.Shapes;
using Xunit;

namespace Tests.CrossSections
{
    public class RegionExtensionsTests
    {
        // a shape's region (SVG-style arc: radius and flags) goes to the structural model's region
        // (arc by a point on it) and back unchanged
        [Fact]
        public void RegionWithAnArcSurvivesTheWayToTheModelAndBack()
        {
            // quarter circle (0,0) -> (2,0), radius sqrt 2, small, sweep 1, closed by a line
            double r = System.Math.Sqrt(2.0);
            var outline = new Polyline(new Point2D(0, 0), new PolylineSegment[] { new CircularArcSegment(new Point2D(2, 0), r, 0, 1), new LineSegment(new Point2D(0, 0)) });
            var region = new PrideZa.CssData.Shapes.Region(outline, new Polyline[0], 5.0);

            IRegion2D model = region.ToIRegion2D();

            // half chord 1, sagitta sqrt(2 - 1) = 1, flags unequal: centre (1,1); sweep 1 runs from
            // angle -3/4 pi up to -1/4 pi, the middle at -1/2 pi: (1, 1 - sqrt 2)
            var arc = Assert.IsType<CircularArcSegment2D>(model.Outline.Segments[0]);
            Assert.Equal(1.0, arc.Point.X, 9);
            Assert.Equal(1.0 - r, arc.Point.Y, 9);
            Assert.Equal(new Point(2, 0), arc.EndPoint);
            Assert.Equal(5.0, model.ArcDiscrAngle);

            PrideZa.CssData.Shapes.Region back = model.ToRegion();

            var backArc = Assert.IsType<CircularArcSegment>(back.Outline.Segments[0]);
            Assert.Equal(r, backArc.Radius, 9);
            Assert.Equal(0, backArc.LargeArcFlag);
            Assert.Equal(1, backArc.SweepFlag);
            Assert.Equal(new Point2D(0, 0), back.Outline.Segments.Last().EndPoint);
            Assert.Equal(5.0, back.DiscretizationAngle);
        }
    }
}
