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
    }
}
