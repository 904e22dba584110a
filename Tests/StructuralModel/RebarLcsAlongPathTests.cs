using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using StructuralModelTools;
using Xunit;

namespace Tests.StructuralModel
{
    // frames of the rebar and stirrup points along their parent: a kink of the path starts a new
    // segment (the point is written to both), a point past the end (relative distance > 1) is
    // carried on straight along the end direction; a point parent gives one fixed frame
    public class RebarLcsAlongPathTests
    {
        private sealed class PolylineParent : IRebarParentElementPolyline3D
        {
            public IPolyLine3D Path { get; set; }
            public object GetParentObject() => Path;
        }

        private sealed class PointParent : IRebarParentElementPoint3D
        {
            public IPoint3D Point { get; set; }
            public object GetParentObject() => Point;
        }

        // L path (0,0,0)-(2,0,0)-(2,2,0), length 4, kink at 0.5
        private static PolylineParent LPath()
        {
            var path = new PolyLine3D();
            path.Add(new LineSegment3D(new Point3D(0, 0, 0), new Point3D(2, 0, 0)));
            path.Add(new LineSegment3D(new Point3D(2, 0, 0), new Point3D(2, 2, 0)));
            return new PolylineParent { Path = path };
        }

        private static void AssertPoint(double x, double y, double z, IPoint3D p)
        {
            Assert.Equal(x, p.X, 9);
            Assert.Equal(y, p.Y, 9);
            Assert.Equal(z, p.Z, 9);
        }

        // stirrups at 0.25, 0.5 (the kink) and 1.25 on the L path: two segments [0.25, 0.5] and
        // [0.5, 1.25]; 1.25 * 4 = 5 along the path is 3 up the second leg from the kink: (2,3,0)
        [Fact]
        public void StirrupsSplitAtAKinkAndRunOnPastTheEnd()
        {
            Reinforcement3DOperations.GetLCSysRebarStirrup(new List<double> { 0.25, 0.5, 1.25 }, LPath(), 4,
                out var frames, out var distances);

            Assert.Equal(2, frames.Count);
            Assert.Equal(new[] { 0.25, 0.5 }, distances[0]);
            Assert.Equal(new[] { 0.5, 1.25 }, distances[1]);
            AssertPoint(1, 0, 0, frames[0][0].Origin);
            Assert.Equal(1.0, frames[0][1].UnityX.DirectionX, 9);
            AssertPoint(2, 0, 0, frames[1][0].Origin);
            Assert.Equal(1.0, frames[1][0].UnityX.DirectionY, 9);
            AssertPoint(2, 3, 0, frames[1][1].Origin);

            // a point parent: one segment, every stirrup on the global axes at the point
            Reinforcement3DOperations.GetLCSysRebarStirrup(new List<double> { 0, 0.5 }, new PointParent { Point = new Point3D(1, 2, 3) }, 0,
                out frames, out distances);
            Assert.Single(frames);
            Assert.Equal(new[] { 0.0, 0.5 }, distances[0]);
            AssertPoint(1, 2, 3, frames[0][1].Origin);
            Assert.Equal(1.0, frames[0][1].UnityX.DirectionX, 9);
        }

        // a bar with points at 0.25, 0.5 and 1.25 on the L path: the kink point is written to both
        // segments with the frame of each leg, the points copied (not shared); the last one lies
        // at (2,3,0); points and distances that do not pair are refused
        [Fact]
        public void RebarPointsSplitAtAKinkAndMismatchedListsAreRefused()
        {
            var shape = new List<IRebarPoint3D> { new RebarPoint3D(1, 0, 0), new RebarPoint3D(2, 0, 0), new RebarPoint3D(5, 0, 0) };
            var onPath = new List<IRebarPoint3D> { new RebarPoint3D(1, 0, 0), new RebarPoint3D(2, 0, 0), new RebarPoint3D(2, 3, 0) };

            Reinforcement3DOperations.GetLCSysRebarSingle(shape, onPath, new List<double> { 0.25, 0.5, 1.25 }, LPath(), 4,
                out var frames, out var distances, out var shapeParts, out var pathParts);

            Assert.Equal(new[] { 2, 2 }, frames.Select(f => f.Count).ToArray());
            Assert.Equal(new[] { 0.5, 1.25 }, distances[1]);
            Assert.Equal(2.0, shapeParts[0][1].X, 9);
            Assert.Equal(2.0, shapeParts[1][0].X, 9);
            Assert.NotSame(onPath[1], pathParts[0][1]);
            Assert.Equal(1.0, frames[0][1].UnityX.DirectionX, 9);
            Assert.Equal(1.0, frames[1][0].UnityX.DirectionY, 9);
            AssertPoint(2, 3, 0, frames[1][1].Origin);

            Assert.Throws<ArgumentException>(() => Reinforcement3DOperations.GetLCSysRebarSingle(shape, onPath, new List<double> { 0.25, 0.5 }, LPath(), 4,
                out _, out _, out _, out _));
            Assert.Throws<ArgumentException>(() => Reinforcement3DOperations.GetLCSysRebarSingle(shape.Take(2).ToList(), onPath, new List<double> { 0.25, 0.5, 1.25 }, LPath(), 4,
                out _, out _, out _, out _));

            // a point parent keeps all points in one segment on the frame at the point
            Reinforcement3DOperations.GetLCSysRebarSingle(null, onPath, new List<double> { 0, 0.5, 1 }, new PointParent { Point = new Point3D(1, 2, 3) }, 0,
                out frames, out distances, out shapeParts, out pathParts);
            Assert.Single(frames);
            Assert.Equal(3, pathParts[0].Count);
            Assert.Empty(shapeParts[0]);
            AssertPoint(1, 2, 3, frames[0][2].Origin);
        }

        // a bar whose first two points already lie past the end (1.25, 1.5) on the L path: with no
        // point before them on the path, both keep the frame at the end (2,2,0)
        [Fact]
        public void RebarPointsAllPastTheEndStayAtTheEnd()
        {
            var onPath = new List<IRebarPoint3D> { new RebarPoint3D(2, 3, 0), new RebarPoint3D(2, 4, 0) };

            Reinforcement3DOperations.GetLCSysRebarSingle(null, onPath, new List<double> { 1.25, 1.5 }, LPath(), 4,
                out var frames, out var distances, out _, out _);

            Assert.Single(frames);
            Assert.Equal(new[] { 1.25, 1.5 }, distances[0]);
            AssertPoint(2, 2, 0, frames[0][0].Origin);
            AssertPoint(2, 2, 0, frames[0][1].Origin);
        }

        // a stirrup outline moved by (0,0,5): lines and arcs keep their shape (the arc's middle
        // point moves too), the input stays where it was; other segment kinds are refused
        [Fact]
        public void StirrupOutlineIsTranslatedAsACopy()
        {
            var outline = new PolyLine3D();
            outline.Add(new LineSegment3D(new Point3D(0, 0, 0), new Point3D(1, 0, 0)));
            outline.Add(new ArcSegment3D(new Point3D(1, 0, 0), new Point3D(2, 1, 0), new Point3D(3, 0, 0)));

            var moved = Reinforcement3DOperations.TranslateRebarStirrupGeometry(outline, new Vector3D(0, 0, 5));

            Assert.Equal(2, moved.Count);
            AssertPoint(0, 0, 5, moved[0].StartPoint);
            AssertPoint(1, 0, 5, moved[0].EndPoint);
            var arc = Assert.IsAssignableFrom<IArcSegment3D>(moved[1]);
            AssertPoint(2, 1, 5, arc.IntermedPoint);
            AssertPoint(3, 0, 5, arc.EndPoint);
            AssertPoint(0, 0, 0, outline[0].StartPoint);
            AssertPoint(2, 1, 0, ((IArcSegment3D)outline[1]).IntermedPoint);

            Assert.Null(Reinforcement3DOperations.TranslateRebarStirrupGeometry(null, new Vector3D(0, 0, 5)));
            var other = new PolyLine3D();
            other.Add(new Segment3D(new Point3D(0, 0, 0), new Point3D(1, 0, 0)));
            Assert.Throws<NotSupportedException>(() => Reinforcement3DOperations.TranslateRebarStirrupGeometry(other, new Vector3D(0, 0, 5)));
        }
    }
}
