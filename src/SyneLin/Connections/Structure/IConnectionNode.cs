namespace SyneLin.Connections.Structure
{
  /// <summary>
  /// Substructure defines the member ends that appear within the Design Member.
  /// </summary>
  public interface IConnectionNode
  {
    /// <summary>
    /// Connection Point node identifier
    /// </summary>
    int Id { get; set; }

    /// <summary>
    /// Position of node (3D point)
    /// </summary>
    CI.Geometry3D.IPoint3D Position { get; set; }

    /// <summary>
    /// Connection model connected to this node.
    /// </summary>
    SyneLin.Connections.Model.IConnectionModel ConnectionModel { get; set; }
    /// <summary>
    /// Path to the project file for this node.
    /// </summary>
    string PathToProject { get; set; }
  }
}
