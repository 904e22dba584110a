/*
 * Single-method strategy that maps an IAutoDesignInput to IAutoDesignData, so callers can swap
 * auto-design implementations.
 */
using ConModeler;
using ConModeler.ConnectionPlugIn;
using SyneLin.ConnectionService;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.OpenModel.Connection;
using SyneLin.WsLibCssService;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    public interface IAutoDesignStrategy
    {
        IAutoDesignData GetAutoDesignData(IAutoDesignInput autoDesignInput);
    }
}
