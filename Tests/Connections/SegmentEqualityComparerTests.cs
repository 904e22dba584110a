using System.Linq;
using CI.Geometry3D;
using SyneLin.Connections.Commands;
using Xunit;

namespace Tests.Connections
{
    public class SegmentEqualityComparerTests
    {
        // two separate segments with the same end points are one segment for Distinct
        [Fact]
        public void DistinctMergesGeometricallyEqualSegments()
        {
            var a = new LineSegment3D(new Point3D(0, 0, 0), new Point3D(1, 2, 3));
            var b = new LineSegment3D(new Point3D(0, 0, 0), new Point3D(1, 2, 3));

            Assert.Single(new ISegment3D[] { a, b }.Distinct(SegmentEqualityComparer.Instance));
        }
    }
}
