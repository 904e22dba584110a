/*
 * Lets the server side fetch the next event for a plugin session and report that session's
 * activity.
 */
using PrideZa.PluginSystem.Common;
using PrideZa.PluginSystem.PluginServices;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.PluginSystem.In.ServerServices;

public interface IServerEventService
{
    Task<NextEvent?> GetPluginEvent(string sessionId, CancellationToken cancellationToken);

    Task SendActivityToServer(string sessionId, PluginActivity e);
}
