using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Structure
{
  /// <summary>
  /// Contains information about internal forces in the active member end for defined combination
  /// </summary>
  public interface IEulerBernoulliNode
  {
    /// <summary>
    /// Beam part that ends at this node.
    /// </summary>
    IConnectedBeam DiscontinuousPart { get; set; }

    /// <summary>
    /// Node position in checkers modified concrete model.
    /// </summary>
    IPoint3D Position { get; set; }

    /// <summary>
    /// Properties of the beam at this node; note that the member name starts with a lower-case
    /// letter.
    /// </summary>
    IBeamProperties beamProperties { get; set; }

  }
}
