using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.ConnectionCalculator;
using Xunit;

namespace Tests.Connections
{
    public class AnalyticGeometryCalculatorTests
    {
        // segments along X and Y span the XY plane; the point's Z offset of 5 is dropped, leaving (3,4):
        // 4 from the X line, 3 from the Y line
        [Fact]
        public void PointToSegmentLinesIsMeasuredInTheirPlane()
        {
            var alongX = new LineSegment3D(new Point3D(0, 0, 0), new Point3D(10, 0, 0));
            var alongY = new LineSegment3D(new Point3D(0, 0, 0), new Point3D(0, 10, 0));

            var d = AnalyticGeometryCalculator.Point2SegmentsDistances(new Point3D(3, 4, 5), new List<ISegment3D> { alongX, alongY });

            Assert.Equal(4.0, d[alongX], 9);
            Assert.Equal(3.0, d[alongY], 9);
        }

        // quarter arc of radius 10 about the origin from (10,0) to (0,10): a point at radius 12
        // within it is 2 from the arc; a point just past the end at (-1,10) is not beside the arc
        [Fact]
        public void PointToArcOnlyWithinTheArcAngle()
        {
            var arc = new ArcSegment3D(new Point3D(10, 0, 0), new Point3D(10 * System.Math.Sqrt(0.5), 10 * System.Math.Sqrt(0.5), 0), new Point3D(0, 10, 0));
            double distance = -1;

            Assert.True(AnalyticGeometryCalculator.Point2ArcDistance(new Point3D(7.2, 9.6, 0), arc, ref distance));
            Assert.Equal(2.0, distance, 9);

            distance = -1;
            Assert.False(AnalyticGeometryCalculator.Point2ArcDistance(new Point3D(-1, 10, 0), arc, ref distance));
            Assert.Equal(-1, distance);
        }
    }
}
