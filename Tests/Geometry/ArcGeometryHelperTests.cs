using App.Singletons;
using SyneLin.OpenModel.Geometry2D;
using Xunit;

namespace Tests.Geometry
{
    public class ArcGeometryHelperTests
    {
        // the plate exporter turns an arc (start, end, a point on it) into centre and radius: the
        // circle through (7,3), (-3,3) and (2,8) has its centre at (2,3) and radius 5, since each point
        // is 5 from (2,3)
        [Fact]
        public void CircleThroughThreePointsOfAnArc()
        {
            var (centre, radius) = ArcGeometryHelper.CircleFromThreePoints(new Point2D(7, 3), new Point2D(-3, 3), new Point2D(2, 8));

            Assert.Equal(2.0, centre.X, 9);
            Assert.Equal(3.0, centre.Y, 9);
            Assert.Equal(5.0, radius);
        }
    }
}
