/*
 * Runs pre-design on a connection model from given input and settings, producing IPDDesignData;
 * PreDesignType selects which pre-design variant is requested.
 */
using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;
using SyneLin.WsLibCssService;
using AnalysisModelCreatorConnection;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionChecks.Service.PDesign
{
    public interface IPDCommand
    {
        IPDDesignData ExecutePreDesign(IConnectionModel connectionModel, IPDInput pDinput, IPDSettings pDSettings, PreDesignType preDesignType);
    }
}
