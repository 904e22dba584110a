/*
 * Bridges the session-id-based IServerApplicationService to the consumer-supplied
 * IPluginApplicationService. Each call checks the session id, looks up the plugin in the shared
 * StateManager, and forwards that plugin, together with any key, to the consumer service.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PrideZa.CheckbotPlugin.Common;
using PrideZa.CheckbotPlugin.Models;
using PrideZa.PluginSystem.Common;
using PrideZa.PluginSystem.In.ServerServices;
using PrideZa.PluginSystem.Managers;
using PrideZa.PluginSystem.PluginServices;

namespace PrideZa.PluginSystem.PluginServices;

internal class ApplicationServiceAdapter : IServerApplicationService
{
    private readonly IPluginApplicationService _pluginApplicationService;
    private readonly StateManager _stateManager;

    public ApplicationServiceAdapter(IPluginApplicationService pluginApplicationService, StateManager stateManager)
    {
        _pluginApplicationService = pluginApplicationService;
        _stateManager = stateManager;
    }

    public Task<IReadOnlyCollection<SettingsValue>> GetAllSettings(string sessionId)
    {
        Ensure.NotEmpty(sessionId, nameof(sessionId));
        // The plugin returned by GetBySessionId, which is typed as nullable, is passed to the
        // consumer unchanged.
        return _pluginApplicationService.GetAllSettings(_stateManager.GetBySessionId(sessionId));
    }

    public Task<string?> GetSettings(string sessionId, string key)
    {
        Ensure.NotEmpty(sessionId, nameof(sessionId));
        return _pluginApplicationService.GetSettings(_stateManager.GetBySessionId(sessionId), key);
    }
}
