using CI.Geometry3D;
using StructuralModelTools;
using Xunit;

namespace Tests.StructuralModel
{
    // the segment at a relative position along a path: inside a segment the local position is
    // measured on it; at a shared vertex the next segment is reported too; the path end answers
    // the last segment at local 1
    public class SegmentAtPositionTests
    {
        [Fact]
        public void SegmentAtPositionAlongAPath()
        {
            // segments 4 and 6 long
            var path = new PolyLine3D(new ISegment3D[] { new LineSegment3D(new Point3D(0, 0, 0), new Point3D(4, 0, 0)), new LineSegment3D(new Point3D(4, 0, 0), new Point3D(4, 6, 0)) });

            path.GetSegmentAtPosition(0.5, out _, out double local, out int index, out ISegment3D next, out _, out int nextIndex);
            Assert.Equal(1, index);
            Assert.Equal(1.0 / 6, local, 9);
            Assert.Null(next);
            Assert.Equal(-1, nextIndex);

            path.GetSegmentAtPosition(0.4, out _, out local, out index, out next, out _, out nextIndex);
            Assert.Equal(0, index);
            Assert.Equal(1.0, local, 9);
            Assert.Equal(1, nextIndex);
            Assert.NotNull(next);

            path.GetSegmentAtPosition(1.0, out ISegment3D last, out local, out index, out _, out _, out _);
            Assert.Equal(1, index);
            Assert.Equal(1, local);
            Assert.Same(path.Segments[1], last);
        }
    }
}
