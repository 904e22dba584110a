using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Topology
{
  /// <summary>
  /// Connected Beam Position Entity generated in factory
  /// </summary>
  public interface IConnectedBeamPosition
  {
    /// <summary>
    /// Operation Id of the beam
    /// </summary>
    int Id { get; }

    /// <summary>
    /// Operation Id of the beam part
    /// </summary>
    int OperationId { get; }

    /// <summary>
    /// Connection point associated to member position
    /// </summary>
    IPoint3D ConnectionPoint { get; }

    /// <summary>
    /// normalized distance along line
    /// </summary>
    double PositionOnRefLine { get; }

    /// <summary>
    ///  Get Direction of the beam related to connection point.
    /// </summary>
    StraightLine GetToConnectionDir();

    /// <summary>
    /// true when direction of the beam is opposite to connection
    /// </summary>
    bool IsReverseOrientation
    {
      // When set, the beam runs away from the connection.
      get;
      set;
    }

    /// <summary>
    /// LCS of this beam in connection
    /// </summary>
    IMatrix44 LCS { get; }

    /// <summary>
    /// Beam Index
    /// </summary>
    int IdBeam
    {
      // Index of the beam, different from Id and OperationId.
      get;
      set;
    }

    /// <summary>
    /// Connected beam name (used for communication with WCB)
    /// </summary>
    string ConnectedBeamName { get; }

    /// <summary>
    /// Connected Beam
    /// </summary>
    IConnectedBeam Beam { get; }

    /// <summary>
    /// Help flag for topology
    /// </summary>
    bool IsBearingMember { get; set; }
  }

}
