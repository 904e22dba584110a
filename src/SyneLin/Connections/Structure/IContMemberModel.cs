using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;
using System.Collections.Generic;

namespace SyneLin.Connections.Structure
{
  /// <summary>
  /// Each Design Member in the Substructure model provides information about member position in the Structure model.
  /// At any point along the member (“appearing proper” as a continuous Design Member) there is the property Continuous Segment
  /// which defines how this portion is structurally treated in the design model.
  /// </summary>
  public interface IContMemberModel : IConnectedBeam
  {
    /// <summary>
    /// Reference to original 1D member from structure
    /// </summary>
    IDesignMemberInSubStructure DesignMember { get; set; }

    /// <summary>
    /// Member parts from structure model.
    /// </summary>
    IList<IMemberModel> Parts { get; set; }

    // All Geometry (cross-sections, edges, surfaces) is integrated in the IConnectedBeam from Connection model

    /// <summary>
    /// Connectable part in connection model
    /// </summary>
    IConnectedBeam Geometry { get; set; }

    /// <summary>
    /// Member Type
    /// </summary>
    ConnectedMemberType MemberType { get; set; }
  }
}
