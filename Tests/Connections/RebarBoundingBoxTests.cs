using System;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using Xunit;

namespace Tests.Connections
{
    public class RebarBoundingBoxTests
    {
        private sealed class Curve : IRebarGeometry
        {
            public Curve(params ISegment3D[] segments) { Geometry = new PolyLine3D(segments); }
            public IPolyLine3D Geometry { get; }
        }

        private static (double, double, double) R(IPoint3D p) => (Math.Round(p.X, 9), Math.Round(p.Y, 9), Math.Round(p.Z, 9));

        // a group's box holds its bars' boxes; each bar's curves, arcs divided into straight pieces, are placed
        // by the bar's assembly matrix, not its LCS: a straight bar 0..1 along X lifted 2 along Z, and a half
        // circle of radius 1 from (1, 0, 0) over (0, 1, 0) to (-1, 0, 0) give x -1..1, y 0..1, z 0..2; the bars'
        // own curves stay where they were; an empty group has an empty box (minimum above maximum)
        [Fact]
        public void GroupBoxHoldsItsBarsPlacedByTheirAssemblyMatrices()
        {
            var straight = new RebarSingle
            {
                AssemblyMatrix = new Matrix44(new Point3D(0, 0, 2), new Vector3D(1, 0, 0), new Vector3D(0, 1, 0)),
                LCS = new Matrix44(new Point3D(100, 100, 100), new Vector3D(0, 1, 0), new Vector3D(0, 0, 1)),
            };
            straight.Geometry.Add(new Curve(new LineSegment3D(new Point3D(0, 0, 0), new Point3D(1, 0, 0))));
            var hoop = new RebarSingle { AssemblyMatrix = new Matrix44() };
            hoop.Geometry.Add(new Curve(new ArcSegment3D(new Point3D(1, 0, 0), new Point3D(0, 1, 0), new Point3D(-1, 0, 0))));
            var group = new RebarGroup();
            group.Rebars.Add(straight);
            group.Rebars.Add(hoop);

            BoundingBox3D box = group.GetBoundingBox();

            Assert.Equal((-1.0, 0.0, 0.0), R(box.MinimumValue));
            Assert.Equal((1.0, 1.0, 2.0), R(box.MaximumValue));
            Assert.Equal((0.0, 0.0, 0.0), R(straight.Geometry[0].Geometry[0].StartPoint));

            BoundingBox3D empty = new RebarGroup().GetBoundingBox();
            Assert.True(empty.MinimumValue.X > empty.MaximumValue.X);
        }
    }
}
