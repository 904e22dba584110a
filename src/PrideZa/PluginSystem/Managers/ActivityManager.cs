using System.Threading.Tasks;
using PrideZa.PluginSystem.PluginServices;

namespace PrideZa.PluginSystem.Managers;

internal partial class ActivityManager
{
    private readonly StateManager _stateManager;

    public ActivityManager(StateManager stateManager)
    {
        _stateManager = stateManager;
    }

    /// <summary>
    /// Passes an activity of the plugin of this session to the observers.
    /// </summary>
    public Task SendActivityToServer(string sessionId, PluginActivity activity)
    {
        return Notify(_stateManager.GetBySessionId(sessionId), activity);
    }
}
