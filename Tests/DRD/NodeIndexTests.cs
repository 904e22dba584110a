using System.Windows;
using CI.Geometry2D;
using CI.Geometry3D;
using Singletons;
using Xunit;
using AM = AnalysisModel;

namespace Tests.DRD
{
    public class NodeIndexTests
    {
        private static PolyLine2D Square(double x1, double y1, double x2, double y2)
        {
            var line = new PolyLine2D { StartPoint = new Point(x1, y1) };
            line.Segments.Add(new LineSegment2D(new Point(x2, y1)));
            line.Segments.Add(new LineSegment2D(new Point(x2, y2)));
            line.Segments.Add(new LineSegment2D(new Point(x1, y2)));
            line.Segments.Add(new LineSegment2D(new Point(x1, y1)));
            return line;
        }

        private static AM.Node Node(PlanarNodeIndex index, double x, double y)
        {
            var node = new AM.Node(x, y, 0);
            index.AddNode(new Point(x, y), node);
            return node;
        }

        // region 4 x 4 with an opening 1..2 x 1..2: a segment's nodes are those meshed on it, then
        // the nodes at its two ends (outline or opening edge alike); the length range is the
        // shortest and longest gap between neighbouring meshed nodes
        [Fact]
        public void SegmentNodesAddEndNodesOnOutlineAndOpenings()
        {
            PolyLine2D outline = Square(0, 0, 4, 4), opening = Square(1, 1, 2, 2);
            var index = new PlanarNodeIndex(new Region2D(outline, new IPolyLine2D[] { opening }));
            AM.Node n00 = Node(index, 0, 0), n40 = Node(index, 4, 0), n44 = Node(index, 4, 4);
            AM.Node o11 = Node(index, 1, 1), o21 = Node(index, 2, 1), o22 = Node(index, 2, 2), o12 = Node(index, 1, 2);
            AM.Node m1 = new AM.Node(1, 0, 0), m2 = new AM.Node(3, 0, 0);
            index.AddSegmentNodes(outline.Segments[0], new[] { m1, m2 });
            index.AddSegmentNodes(outline.Segments[1], new[] { new AM.Node(4, 1, 0), new AM.Node(4, 1.5, 0), new AM.Node(4, 3, 0) });

            Assert.Equal(new[] { m1, m2, n00, n40 }, index.GetSegmentNodes(outline.Segments[0]));
            Assert.Equal(new[] { o21, o22 }, index.GetSegmentNodes(opening.Segments[1]));
            Assert.Empty(index.GetSegmentNodes(new LineSegment2D(new Point(9, 9))));
            Assert.Equal(System.Tuple.Create(0.5, 2.0), index.GetLengthRange());

            // along a whole polyline the walk starts at that polyline's own start point
            Assert.Equal(new[] { o11, o21, o22, o12 }, index.GetPolyLineNodes(opening));
        }

        // the spatial index walks a polyline from that polyline's own first point as well
        [Fact]
        public void SpatialPolyLineNodesStartAtThePolyLine()
        {
            Point3D[] c = { new Point3D(0, 0, 0), new Point3D(4, 0, 0), new Point3D(4, 4, 0) };
            Point3D[] o = { new Point3D(1, 1, 0), new Point3D(2, 1, 0), new Point3D(2, 2, 0) };
            var outline = new PolyLine3D(new ISegment3D[] { new LineSegment3D(c[0], c[1]), new LineSegment3D(c[1], c[2]), new LineSegment3D(c[2], c[0]) });
            var opening = new PolyLine3D(new ISegment3D[] { new LineSegment3D(o[0], o[1]), new LineSegment3D(o[1], o[2]), new LineSegment3D(o[2], o[0]) });
            var region = new Region3D(outline);
            region.AddOpening(opening);
            var index = new SpatialNodeIndex(region);
            var nodes = new AM.Node[6];
            for (int i = 0; i < 3; i++)
            {
                index.AddNode(c[i], nodes[i] = new AM.Node(c[i]));
                index.AddNode(o[i], nodes[3 + i] = new AM.Node(o[i]));
            }

            Assert.Equal(new[] { nodes[3], nodes[4], nodes[5] }, index.GetPolyLineNodes(opening));
            Assert.Equal(new[] { nodes[1], nodes[2] }, index.GetSegmentNodes(outline.Segments[1]));
        }
    }
}
