using System.Collections.Generic;
using CI.Geometry3D;

namespace SyneLin.Connections.Topology
{
  /// <summary>
  /// Topology plane entity
  /// </summary>
  public interface IMembersInPlane
  {
    /// <summary>
    /// LCS in connection
    /// </summary>
    IMatrix44 LCS { get; }

    /// <summary>
    /// Calculated plane pased on members directions (B-4 beams)
    /// </summary>
    Plane3D Plane { get; }

    /// <summary>
    ///  Angle of the plane
    /// </summary>
    double Angle { get; }

    /// <summary>
    /// Count of members in plane
    /// </summary>
    int MemberCount { get; }

    /// <summary>
    /// Members of the plane, split into its two half-planes.
    /// </summary>
    IList<ITopologicalMember> MembersInHalfPlane1 { get; }

    IList<ITopologicalMember> MembersInHalfPlane2 { get; }
  }
}
