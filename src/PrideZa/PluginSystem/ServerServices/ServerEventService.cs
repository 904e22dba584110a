/*
 * Forwards session-addressed event polling to EventManager and activity reports to
 * ActivityManager. Both are container singletons shared with PluginActions. Unlike the other
 * adapters, this class hands the raw session id straight to the managers instead of resolving it
 * to a plugin.
 */
using System.Threading;
using System.Threading.Tasks;
using PrideZa.PluginSystem.Common;
using PrideZa.PluginSystem.In.ServerServices;
using PrideZa.PluginSystem.Managers;
using PrideZa.PluginSystem.PluginServices;

namespace PrideZa.PluginSystem.ServerServices;

internal class ServerEventService : IServerEventService
{
    private readonly EventManager _eventManager;
    private readonly ActivityManager _activityManager;

    public ServerEventService(EventManager eventManager, ActivityManager activityManager)
    {
        _eventManager = eventManager;
        _activityManager = activityManager;
    }

    public Task<NextEvent?> GetPluginEvent(string sessionId, CancellationToken cancellationToken)
    {
        return _eventManager.GetPluginEvent(sessionId, cancellationToken);
    }

    public Task SendActivityToServer(string sessionId, PluginActivity e)
    {
        return _activityManager.SendActivityToServer(sessionId, e);
    }
}
