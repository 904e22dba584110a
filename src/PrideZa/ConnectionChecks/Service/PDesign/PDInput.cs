/*
 * Bundles one input object: custom parameters, connection model and setup, code type and bridge,
 * code-dependent header data, an untyped parameter and check results, all as plain settable
 * properties with no validation.
 */
using AnalysisModelCreatorConnection;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;

namespace PrideZa.ConnectionChecks.Service.PDesign
{
    public class PDInput : IPDInput
    {
        public IPDCustomParams PDCustomParams { get; set; }
        public IConnectionModel ConnectionModel { get; set; }
        public IConnectionSetup ConnectionSetup { get; set; }
        public CodeType CodeType { get; set; }
        public ICodeBridge CodeBridge { get; set; }
        public ConnectionHeaderDataCodeBase CodeDependentData { get; set; }
        /// <summary>
        /// Typed as object, so readers must cast it to whatever type they expect.
        /// </summary>
        public object Parameter { get; set; }
        public CheckResultsData CheckResults { get; set; }
    }
}
