using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using SyneLin.Connections.Topology;
using Xunit;

namespace Tests.Connections
{
    public class ConnectionTopologyTests
    {
        private sealed class BeamPos : IConnectedBeamPosition
        {
            public BeamPos(int id) { Id = id; }
            public int Id { get; }
            public int OperationId => 0;
            public IPoint3D ConnectionPoint => null;
            public double PositionOnRefLine => 0;
            public StraightLine GetToConnectionDir() => default;
            public bool IsReverseOrientation { get; set; }
            public IMatrix44 LCS => null;
            public int IdBeam { get; set; }
            public string ConnectedBeamName => null;
            public IConnectedBeam Beam => null;
            public bool IsBearingMember { get; set; }
        }

        private sealed class Member : ITopologicalMember
        {
            public Member(string name, int beamId) { TopoMemberName = name; RelatedBeam = new BeamPos(beamId); }
            public int TopologicalId { get; set; }
            public double Angle => 0;
            public bool IsContinuous => false;
            public StraightLine Ray => default;
            public IConnectedBeamPosition RelatedBeam { get; }
            public string OriginalModelId { get; set; }
            public string TopoMemberName { get; }
        }

        private sealed class InPlane : IMembersInPlane
        {
            public IMatrix44 LCS => null;
            public Plane3D Plane => null;
            public double Angle => 0;
            public int MemberCount => 0;
            public IList<ITopologicalMember> MembersInHalfPlane1 { get; set; }
            public IList<ITopologicalMember> MembersInHalfPlane2 { get; set; }
        }

        private static ConnectionTopology Topology()
        {
            var t = new ConnectionTopology { MainMember = new Member("M", 7) };
            t.MembersInPlanes.Add(new InPlane
            {
                MembersInHalfPlane1 = new List<ITopologicalMember> { new Member("A1", 4) },
                MembersInHalfPlane2 = new List<ITopologicalMember> { new Member("A2", 9), new Member("A3", 1) },
            });
            t.MembersInPlanes.Add(new InPlane { MembersInHalfPlane1 = null, MembersInHalfPlane2 = new List<ITopologicalMember> { new Member("B2", 3) } });
            return t;
        }

        // main member first, then each plane's first half-plane and its second, in plane order; null halves add nothing
        [Fact]
        public void MembersComeMainFirstThenPlaneByPlane()
        {
            var names = Topology().GetOrderedMembers(false).Select(m => m.TopoMemberName);

            Assert.Equal(new[] { "M", "A1", "A2", "A3", "B2" }, names);
        }

        // sorted by the design member id, ascending, the main member included; extreme ids do not overflow the comparison
        [Fact]
        public void SortingByDesignMemberIdOrdersAllMembersAscending()
        {
            var names = Topology().GetOrderedMembers(true).Select(m => m.TopoMemberName);
            Assert.Equal(new[] { "A3", "B2", "A1", "M", "A2" }, names);

            var cmp = new TopMemIdComparer();
            Assert.True(cmp.Compare(new Member("lo", int.MinValue), new Member("hi", int.MaxValue)) < 0);
            Assert.True(cmp.Compare(new Member("hi", int.MaxValue), new Member("lo", int.MinValue)) > 0);
            Assert.Equal(0, cmp.Compare(new Member("a", 5), new Member("b", 5)));
        }
    }
}
