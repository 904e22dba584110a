/*
 * Pre-design result: an array of connection command data.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionChecks.Service.PDesign
{
    public interface IPDDesignData
    {
        IConnectionCmdData[] ConnectionCmdDatas { get; set; }
    }
}
