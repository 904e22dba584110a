using GALVENO.StructModel.Structure;

namespace SyneLin.Connections.Structure
{
  /// <summary>
  /// Contains information about structure (loading and geometry)
  /// </summary>
  public interface ISteelStructureModel
  {
    /// <summary>
    /// If no data creates the default one.
    /// </summary>
    ISubStructure Substructure { get; set; }

    /// <summary>
    /// If no data creates the default one.
    /// </summary>
    ILoadingModel Loading { get; set; }

    /// <summary>
    /// If no data creates the default one.
    /// </summary>
    IGeometricalModel Geometry { get; set; }
  }
}
