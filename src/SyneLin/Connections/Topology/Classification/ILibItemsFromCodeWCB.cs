using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;

namespace SyneLin.Connections.Topology.Classification
{
  /// <summary>
  /// Interface for LibItemsFromCodeWCBFactory 
  /// </summary>
  public interface ILibItemsFromCodeWCB
  {
    /// <summary>
    /// Get cross-section by WCB code
    /// </summary>
    /// <param name="cssCode">WCB code</param>
    /// <returns>Cross-section</returns>
    ICrossSection GetCrossSectionByCode(string cssCode);

    /// <summary>
    /// Get material by WCB code
    /// </summary>
    /// <param name="materialCode">WCB code</param>
    /// <returns>Material</returns>
    IMaterial GetMaterialByCode(string materialCode);
  }
}
