using System;
using System.Collections.Generic;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;
using StructuralModelTools;
using Xunit;

namespace Tests.StructuralModel
{
    public class CurvedMemberLcsTests
    {
        private sealed class Element : IElement1D
        {
            public double RotationY => 0;
            public double RotationZ => 0;
            public Guid ContainerID => Guid.Empty;
            public int Id { get; set; }
            public string Name { get; set; }
            public ISegment3D Segment { get; set; }
            public ICrossSection CrossSectionBegin => null;
            public ICrossSection CrossSectionEnd => null;
            public double RotationRx => 0;
            public double EccentricityBeginX => 0;
            public double EccentricityBeginY => 0;
            public double EccentricityBeginZ => 0;
            public double EccentricityEndX => 0;
            public double EccentricityEndY => 0;
            public double EccentricityEndZ => 0;
            public CardinalPoints CardinalPoints { get; set; }
            public void SetEccentricityReference(EccentricityReference eccentricityReference) { }
            public void SetCrossSection(ICrossSection crossSection) { }
            public void Modify() { }
            public void NotifyAllChanges() { }
        }

        private sealed class Member : IMember1D
        {
            public GALVENO.StructModel.Libraries.CrossSection.ICrossSection CrossSection => null;
            public Guid ContainerID => Guid.Empty;
            public int Id { get; set; }
            public string Name { get; set; }
            public IList<IElement1D> Elements1D { get; } = new List<IElement1D>();
            public IList<IElement1D> Elements => Elements1D;
            public PolyLine3D Path { get; } = new PolyLine3D();
            public IPolyLine3D Geometry => Path;
            public bool IsTapered => false;
            public bool HasSpans => false;
            public ISpanDefinition SpanDefinition => null;
            public ISegment3D GetPointAt(double position, out double chord, out int segmentIndex) => throw new NotSupportedException();
            public double GetChord() => throw new NotSupportedException();
            public Matrix44 GetTransformationMatrix(double relativePosition) => throw new NotSupportedException();
            public void Modify() { }
            public void NotifyAllChanges() { }
        }

        private sealed class MemberParent : IRebarParentElementMember1D
        {
            public IMember1D Member { get; set; }
            public object GetParentObject() => Member;
        }

        // a member bent as a quarter circle of radius 1 about the origin, (1,0,0) to (0,1,0): the
        // rebar frame at a position sits on the arc and runs along its tangent, as on a bent
        // polyline parent (halfway: (cos 45, sin 45); a quarter on: axis (-sin 22.5, cos 22.5))
        [Fact]
        public void FrameOnCurvedMemberLiesOnTheArc()
        {
            var arc = new ArcSegment3D(new Point3D(1, 0, 0), new Point3D(Math.Sqrt(0.5), Math.Sqrt(0.5), 0), new Point3D(0, 1, 0));
            var member = new Member();
            member.Path.Add(arc);
            member.Elements1D.Add(new Element { Segment = arc });
            var parent = new MemberParent { Member = member };

            var half = Reinforcement3DOperations.GetLCSysRebarParentElement(parent, 0.5);
            Assert.Single(half);
            Assert.Equal(Math.Sqrt(0.5), half[0].Origin.X, 6);
            Assert.Equal(Math.Sqrt(0.5), half[0].Origin.Y, 6);

            var quarter = Reinforcement3DOperations.GetLCSysRebarParentElement(parent, 0.25);
            double a = Math.PI / 8;
            Assert.Equal(Math.Cos(a), quarter[0].Origin.X, 6);
            Assert.Equal(-Math.Sin(a), quarter[0].UnityX.DirectionX, 6);
            Assert.Equal(Math.Cos(a), quarter[0].UnityX.DirectionY, 6);
        }
    }
}
