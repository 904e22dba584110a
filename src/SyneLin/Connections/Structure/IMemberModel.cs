using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Structure
{
  /// <summary>
  /// Each part of the 1D member model in the substructure (Member1D) is represented by 1D clone member in the 1D Design Member model.
  /// The member is discretized in this model into clone members according to the divisions of the original members in the Substructure.
  /// </summary>
  public interface IMemberModel
  {
    /// <summary>
    /// Name of the clone member.
    /// </summary>
    string Name { get; set; }

    /// <summary>
    /// Member from structure model.
    /// </summary>
    IMember1D TheoreticalMember { get; set; }

    /// <summary>
    /// Theoretical centroid member from Structure model
    /// </summary>
    IMember1D MemberEB { get; set; }

    /// <summary>
    /// Connectable member model in connection
    /// </summary>
    IConnectedBeam Member { get; set; }

    /// <summary>
    /// Nodes at the start and end of the member, holding its discontinuous part and beam
    /// properties.
    /// </summary>
    IEulerBernoulliNode TheoreticalBegin { get; set; }

    IEulerBernoulliNode TheoreticalEnd { get; set; }

    /// <summary>
    /// Connection nodes at the start and end of the member.
    /// </summary>
    IConnectionNode BeginConnection { get; set; }

    IConnectionNode EndConnection { get; set; }
  }
}
