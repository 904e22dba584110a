using SyneLin.Connections.Model;

namespace PrideZa.Connections.Topology
{
  /// <summary>
  /// Tolology classification interface
  /// </summary>
  public interface ITopologyClassificator
  {
    /// <summary>
    /// Builds a topology code string from a connection model.
    /// </summary>
    string CreateTopologicalCode(IConnectionModel connectionModel);
  }
}
