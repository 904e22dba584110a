using SyneLin.Connections.Topology.Utils;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Connections.Topology
{
    /// <summary>
    /// Ordering predicate for topological member 
    /// </summary>
    public class TopMemIdComparer : IComparer<ITopologicalMember>
    {
        public TopMemIdComparer()
        {
        }

        public int Compare(ITopologicalMember x, ITopologicalMember y)
        {
            // Ids are compared rather than subtracted, so extreme ids cannot overflow the result.
            if (x.RelatedBeam.Id < y.RelatedBeam.Id)
                return -1;
            if (x.RelatedBeam.Id > y.RelatedBeam.Id)
                return 1;

            return 0;
        }
    }

    /// <summary>
    /// Topology describing spacial configuration for topological member in direction ot the main beam 
    /// </summary>
    public class ConnectionTopology : IConnectionTopology
    {
        /// <summary>
        /// List of Members in planes 
        /// </summary>
        System.Collections.Generic.List<IMembersInPlane> membersInPlanes;

        ITopologicalMember mainMember;

        ulong topologyCode;

        public ConnectionTopology()
        {
            membersInPlanes = new List<IMembersInPlane>();
        }

        /// <summary>
        /// Main beam 
        /// </summary>
        public ITopologicalMember MainMember
        {
            get { return mainMember; }
            set { mainMember = value; }
        }

        public ulong TopologyCode { get => topologyCode; set => topologyCode = value; }

        public IList<IMembersInPlane> MembersInPlanes
        {
            get
            {
                return membersInPlanes;
            }
        }

        /// <summary>
        /// Sorted list of members 
        /// </summary>
        /// <returns>Order of topological members are as in Ref-Line direction,
        /// topological members from top plate are before topological members from bottom</returns>
        public IEnumerable<ITopologicalMember> GetOrderedMembers(bool sortByDesMemId)
        {
            // Build order is the main member first, then each plane's top members followed by its
            // bottom members, in plane order.
            List<ITopologicalMember> l = new List<ITopologicalMember>();
            if (MainMember != null)
                l.Add(MainMember);


            foreach (var m in membersInPlanes)
            {
                // Null or empty groups add nothing.
                if (m.MembersInHalfPlane1 != null)
                    if (m.MembersInHalfPlane1.Any())
                        l.AddRange(m.MembersInHalfPlane1);
                if (m.MembersInHalfPlane2 != null)
                    if (m.MembersInHalfPlane2.Any())
                        l.AddRange(m.MembersInHalfPlane2);
            }

            if (sortByDesMemId)
            {
                TopMemIdComparer c = new TopMemIdComparer();
                // Sorting replaces the plane order, so the main member is no longer sure to come
                // first. The sort is unstable, so members with equal ids may come out in any
                // order.
                l.Sort(c);
            }
            // A new list is built on each call, so callers may change it without touching the
            // topology.
            return l;
        }
    }
}
