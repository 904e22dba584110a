using GALVENO.Services;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Loading;
using System.Collections.Generic;

namespace SyneLin.Connections.Structure
{
  /// <summary>
  /// Defines load cases for structure, load combinations (e.g. for ULS) and
  /// defines results for limit states evaluation
  /// </summary>
  public interface ILoadingModel
  {
    /// <summary>
    /// Problems found while the loading model was being read.
    /// </summary>
    INonConformityIssues NonConformityIssues { get; }

    /// <summary>
    /// Load cases; the setter replaces the whole list.
    /// </summary>
    List<ILoadCase> LoadCases { get; set; }
  }
}
