/*
 * Extends the connection model with a read-only design member taken from the substructure.
 */
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Structure
{
  public interface IMemberInSubstructureModel : IConnectionModel
  {
    IDesignMemberInSubStructure DesignMember { get; }
  }
}
