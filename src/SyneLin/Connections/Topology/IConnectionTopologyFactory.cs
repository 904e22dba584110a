namespace SyneLin.Connections.Topology
{
  /// <summary>
  /// Connection topology factory. Use it for topology 2 calculation
  /// </summary>
  public interface IConnectionTopologyFactory
  {
    /// <summary>
    /// Get topology
    /// </summary>
    IConnectionTopology GetTopology(ITopologyData topologyData);
  }


}
