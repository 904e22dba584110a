using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using StructuralModelTools;
using Xunit;

namespace Tests.StructuralModel
{
    public class RebarParentLcsTests
    {
        private sealed class PolylineParent : IRebarParentElementPolyline3D
        {
            public IPolyLine3D Path { get; set; }
            public object GetParentObject() => Path;
        }

        [Fact]
        public void PolylineParentGivesOneFrameInASegmentAndTwoAtAKink()
        {
            var path = new PolyLine3D();
            path.Add(new LineSegment3D(new Point3D(0, 0, 0), new Point3D(2, 0, 0)));
            path.Add(new LineSegment3D(new Point3D(2, 0, 0), new Point3D(2, 2, 0)));
            var parent = new PolylineParent { Path = path };

            var inside = Reinforcement3DOperations.GetLCSysRebarParentElement(parent, 0.25);
            Assert.Single(inside);
            Assert.Equal(1.0, inside[0].Origin.X, 9);
            Assert.Equal(1.0, inside[0].UnityX.DirectionX, 9);

            var kink = Reinforcement3DOperations.GetLCSysRebarParentElement(parent, 0.5);
            Assert.Equal(2, kink.Count);
            Assert.Equal(1.0, kink[0].UnityX.DirectionX, 9);
            Assert.Equal(1.0, kink[1].UnityX.DirectionY, 9);

            var last = new LCSysAtPath(parent, 0.75);
            Assert.Equal(2.0, last.Origin.X, 9);
            Assert.Equal(1.0, last.Origin.Y, 9);
            Assert.Equal(0.5, last.TransformToSection(new Point3D(0, 0, 0.5)).Z, 9);
        }
    }
}
