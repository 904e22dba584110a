/*
 * Settable container that exposes an array of connection command data through IPDDesignData.
 */
using SyneLin.Connections.Data;

namespace PrideZa.ConnectionChecks.Service.PDesign
{
    public class PDDesignData : IPDDesignData
    {
        public IConnectionCmdData[] ConnectionCmdDatas { get; set; }
    }
}
