using System.Collections.Generic;
using CI.Geometry3D;

namespace SyneLin.Connections.Topology
{
  /// <summary>
  /// Interface of connection topology
  /// </summary>
  public interface IConnectionTopology
  {
    /// <summary>
    /// Main member
    /// </summary>
    ITopologicalMember MainMember { get; set; }

    /// <summary>
    /// Members in planes
    /// </summary>
    IList<IMembersInPlane> MembersInPlanes { get; }

    /// <summary>
    /// Topology 2 code
    /// </summary>
    ulong TopologyCode { get; }

    /// <summary>
    /// Topological members in order
    /// </summary>
    IEnumerable<ITopologicalMember> GetOrderedMembers(bool sortByDesMemId);
  }

  /// <summary>
  /// Half-axes that members are assigned to: 20 primary, 4 secondary, 4 tertiary; prim12 is
  /// lower-case.
  /// </summary>
  public enum Halfaxis
  {
    NotSpecified,
    Prim1,
    Prim2,
    Prim3,
    Prim4,
    Prim5,
    Prim6,
    Prim7,
    Prim8,
    Prim9,
    Prim10,
    Prim11,
    prim12,
    Prim13,
    Prim14,
    Prim15,
    Prim16,
    Prim17,
    Prim18,
    Prim19,
    Prim20,
    Sec1,
    Sec2,
    Sec3,
    Sec4,
    Ter1,
    Ter2,
    Ter3,
    Ter4
  }


}
