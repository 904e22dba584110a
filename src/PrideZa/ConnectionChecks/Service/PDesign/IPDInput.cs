/*
 * Pre-design input: custom parameters, model, setup, code type and bridge, code-dependent header
 * data and an untyped Parameter.
 */
using AnalysisModelCreatorConnection;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;

namespace PrideZa.ConnectionChecks.Service.PDesign
{
    public interface IPDInput
    {
        IPDCustomParams PDCustomParams { get; }
        IConnectionModel ConnectionModel { get; }
        IConnectionSetup ConnectionSetup { get; }
        CodeType CodeType { get; }
        ICodeBridge CodeBridge { get; }
        ConnectionHeaderDataCodeBase CodeDependentData { get; }
        object Parameter { get; }

        /// <summary>
        /// The only settable member, so check results can be attached after the input exists.
        /// </summary>
        CheckResultsData CheckResults { get; set; }
    }
}
