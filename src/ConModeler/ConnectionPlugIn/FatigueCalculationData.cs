using System.Collections.Generic;
using PrideZa.ConnectionBasicTypes.Results;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Not a data contract, so none of this is serialized with the check setup.
  /// </summary>
  public class FatigueCalculationData
  {
    public FatigueHelper FatigueHelper { get; set; }

    /// <summary>
    /// Reference nodes.
    /// </summary>
    public IDictionary<int, FatigueStressPlate> ReferenceFatigueStressNodes { get; set; }

    /// <summary>
    /// Calculation nodes.
    /// </summary>
    public IDictionary<int, FatigueStressPlate> ActualFatigueStressNodes { get; set; }

    /// <summary>
    /// Model definition for Fatigue.
    /// </summary>
    public IConnectionModel ConnectionModel { get; set; }

    /// <summary>
    /// Section lines sorted by sets.
    /// </summary>
    public IDictionary<int, IList<FatigueSectionLine>> SectionLines { get; set; }

  }
}
