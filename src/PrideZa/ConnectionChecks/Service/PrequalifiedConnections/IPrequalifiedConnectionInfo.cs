/*
 * Check item that also records the prequalified connection type and moment frame system.
 */
using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    public interface IPrequalifiedConnectionInfo : IPrequalifiedConnectionCheck
    {
        PrequalifiedConnectionType ConnectionType { get; }
        MomentFrameSystem MomentFrameSystem { get; }
    }
}
