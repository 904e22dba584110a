using System.Collections.Generic;
using CI.Geometry3D;

namespace SyneLin.Connections.Topology
{
  /// <summary>
  /// Interface for topological member
  /// </summary>
  public interface ITopologicalMember
  {
    /// <summary>
    /// Designated identificator used for topology in WCB
    /// </summary>
    int TopologicalId { get; set; }

    /// <summary>
    /// Angle of the member
    /// </summary>
    double Angle { get; }

    /// <summary>
    /// True if it is continual member due to concave connection node.
    /// </summary>
    bool IsContinuous { get; }

    /// <summary>
    /// Get Direction of the beam related to connection point.
    /// </summary>
    StraightLine Ray { get; }

    /// <summary>
    /// Beam/part position in connection
    /// </summary>
    IConnectedBeamPosition RelatedBeam { get; }

    /// <summary>
    /// Original model id
    /// </summary>
    string OriginalModelId { get; set; }

    /// <summary>
    /// Name of beam or part or combination of beam and part name
    /// </summary>
    string TopoMemberName { get; }
  }

  /// <summary>
  /// Helping interface which returns beam positions anc main member
  /// </summary>
  public interface ITopologyData
  {
    /// <summary>
    /// Get main beam position in connection
    /// </summary>
    IConnectedBeamPosition GetMainBeamPosition();

    /// <summary>
    /// Get position of beams in connection
    /// </summary>
    IList<IConnectedBeamPosition> GetPositionsOfBeams();

  }
}
