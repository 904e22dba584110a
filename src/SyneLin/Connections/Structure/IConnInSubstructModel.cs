using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Structure
{
  /// <summary>
  /// Connection model placed in the substructure.
  /// </summary>
  public partial interface IConnInSubstructModel : IConnectionModel
  {
    /// <summary>
    /// Connection point from structure model.
    /// </summary>
    IConnectionPoint ConnectionPoint { get; }
  }
}
