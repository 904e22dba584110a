using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using CI.Geometry2D;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Commands;
using SyneLin.DRDesign.Data;
using Xunit;

namespace Tests.DRD
{
    // which stored internal force a member part takes: the one on a part before it (kept as
    // given, Basic) else the first on a part after it (Opposite); a trimmed member begin takes
    // only later ones, a trimmed member end only earlier ones, each with a fallback
    public class InternalForceTargetTests
    {
        private sealed class MemberParam : IMember1DParam
        {
            public TrimMemberType TrimMemberType { get; set; }
            public double Length { get; set; }
            public IPolyLine2D Member2D2 => null;
            public Vector Direction => new Vector(1, 0);
            public double RotationAngle => 0;
            public string CrossSectionLib1 => null;
            public string CrossSectionLib2 => null;
            public TrimMemberType GetTrimType() => TrimMemberType;
            public double GetLength() => Length;
            public int OrgMemberID => 0;
            public bool IsOrgMemberID() => false;
            public bool IsReferenceLine() => false;
            public string GetSelectedCommonRefLine() => null;
        }

        // member parts A..D (ids 1..4); the target is on C, 5 along it
        private static readonly Model2DGroup A = new Model2DGroup { Id = 1 }, B = new Model2DGroup { Id = 2 },
            C = new Model2DGroup { Id = 3 }, D = new Model2DGroup { Id = 4 };

        private static MemberInternalForce F(int id, double length) =>
            new MemberInternalForce { ID = id, MemberLength = length, MemberInternalForcesPos = InternalForcesPosType.Left };

        private static (bool, OrientationType, GroupSelector) Resolve(List<Model2DGroup> member, params MemberInternalForce[] forces)
        {
            var target = new GroupSelector { NewGroup = C, MemberLength = 5, MemberInternalForcesPos = InternalForcesPosType.Left };
            var map = new ForcesMap();
            map.AddRange(forces);
            var args = new object[] { target, member, map, null, null };
            MethodInfo method = typeof(CreateInternalForceCommand).GetMethod("TryResolveForceTarget", BindingFlags.NonPublic | BindingFlags.Static);
            bool found = (bool)method.Invoke(null, args);
            return (found, (OrientationType)args[3], (GroupSelector)args[4]);
        }

        // map order A, D, B: the last earlier one (B) wins over A and over the later D; only D
        // gives D reversed; on C itself only a force of the same length counts; none on the
        // member's parts gives nothing
        [Fact]
        public void EarlierForceWinsElseLaterOneReversed()
        {
            var member = new List<Model2DGroup> { A, B, C, D };

            var (found, orientation, force) = Resolve(member, F(1, 1), F(4, 2), F(2, 3));
            Assert.True(found);
            Assert.Equal(OrientationType.Basic, orientation);
            Assert.Same(B, force.NewGroup);
            Assert.Equal(3, force.MemberLength);

            (found, orientation, force) = Resolve(member, F(4, 2), F(99, 1));
            Assert.True(found);
            Assert.Equal(OrientationType.Opposite, orientation);
            Assert.Same(D, force.NewGroup);

            (found, _, force) = Resolve(member, F(3, 5));
            Assert.True(found);
            Assert.Same(C, force.NewGroup);

            Assert.False(Resolve(member, F(3, 6)).Item1);
            Assert.False(Resolve(member, F(99, 1)).Item1);
        }

        // begin of the member trimmed (on its first part): an earlier force is passed over for a
        // later one, Opposite; with none later the last part over its length (8) at the centre.
        // End trimmed (on its last part): with none earlier, the first part at 0, Basic
        [Fact]
        public void TrimmedEndsTakeForcesFromTheUntrimmedSide()
        {
            var a = new Model2DGroup { Id = 1 };
            a.AddAttribute(new MemberParam { TrimMemberType = TrimMemberType.Begin });
            var d = new Model2DGroup { Id = 4 };
            d.AddAttribute(new Member1DAttribute { Member1DParam = new MemberParam { Length = 8 } });
            var member = new List<Model2DGroup> { a, B, C, d };

            var (found, orientation, force) = Resolve(member, F(2, 3), F(4, 2));
            Assert.True(found);
            Assert.Equal(OrientationType.Opposite, orientation);
            Assert.Same(d, force.NewGroup);

            (found, orientation, force) = Resolve(member, F(2, 3));
            Assert.True(found);
            Assert.Equal(OrientationType.Opposite, orientation);
            Assert.Same(d, force.NewGroup);
            Assert.Equal(8, force.MemberLength);
            Assert.Equal(InternalForcesPosType.Center, force.MemberInternalForcesPos);

            var end = new Model2DGroup { Id = 4 };
            end.AddAttribute(new MemberParam { TrimMemberType = TrimMemberType.End });
            member = new List<Model2DGroup> { A, B, C, end };
            (found, orientation, force) = Resolve(member, F(4, 2));
            Assert.True(found);
            Assert.Equal(OrientationType.Basic, orientation);
            Assert.Same(A, force.NewGroup);
            Assert.Equal(0, force.MemberLength);
            Assert.Equal(InternalForcesPosType.Center, force.MemberInternalForcesPos);
        }
    }
}
