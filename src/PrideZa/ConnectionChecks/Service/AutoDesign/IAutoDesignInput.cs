/*
 * Bundles what an auto-design strategy reads: connection model, setup, code bridge, header data,
 * check results per load case and an untyped Parameter.
 */
using AnalysisModelCreatorConnection;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Model;
using System.Collections.Generic;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    public interface IAutoDesignInput
    {
        IConnectionModel ConnectionModel { get; }
        IConnectionSetup ConnectionSetup { get; }
        ICodeBridge CodeBridge { get; }
        ConnectionHeaderData ConnectionHeaderData { get; }
        /// <summary>
        /// Keyed by an int load case identifier.
        /// </summary>
        Dictionary<int, CheckResultsData> CheckResultsDataByLoadCase { get; }
        object Parameter { get; }
    }
}
