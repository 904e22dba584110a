using System.Collections.Generic;
using PrideZa.ConDesignProposer.Common;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Topology
{
  /// <summary>
  /// Class classifying connection model related to code based topology
  /// </summary>
  public interface IConTypologyFactory
  {
    /// <summary>
    /// Classify typology of connection model
    /// </summary>
    /// <param name="model">Connection model</param>
    /// <param name="filter">Active members</param>
    /// <returns>code for given model</returns>
    ConTypology ClassifyTypology(IConnectionModel model, IEnumerable<int> filter);

    /// <summary>
    /// Get WCB typology code
    /// </summary>
    /// <returns>Code from WCB file</returns>
    string GetTypologyCode();

    /// <summary>
    /// Get Operationsinfo
    /// </summary>
    OperationsInfo GetOperationsInfo(IConnectionModel model);
  }

}
