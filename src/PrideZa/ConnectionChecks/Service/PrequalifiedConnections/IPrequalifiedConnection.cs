/*
 * Checks a connection model against a prequalified connection type under a moment frame system and
 * returns the collected results.
 */
using SyneLin.Connections.Model;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    public interface IPrequalifiedConnection
    {
        IPrequalifiedConnectionResults CheckPrequalifiedConnection(IConnectionModel model, PrequalifiedConnectionType connectionType, MomentFrameSystem momentFrameSystem);
    }
}
