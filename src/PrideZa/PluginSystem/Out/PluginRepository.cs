/*
 * Implements IPluginRepository as a thin layer over the shared StateManager: adding a descriptor
 * registers it there, and both lookups read from it. Each argument goes through Ensure before
 * delegation, and the repository keeps no state of its own.
 */
using PrideZa.CheckbotPlugin.Common;
using PrideZa.PluginSystem.Managers;
using PrideZa.PluginSystem.PluginList.Descriptors;
using PrideZa.PluginSystem.Common;
using PrideZa.PluginSystem.Out;

namespace PrideZa.PluginSystem.Out;
using Plugin = PrideZa.PluginSystem.Common.Plugin;

internal class PluginRepository : IPluginRepository
{
    /// <summary>
    /// This is the same StateManager instance the other services use, because the container
    /// registers it as a single instance.
    /// </summary>
    private readonly StateManager _stateManager;

    public PluginRepository(StateManager stateManager)
    {
        _stateManager = stateManager;
    }

    public void Add(PluginDescriptor pluginDescriptor)
    {
        Ensure.NotNull(pluginDescriptor, nameof(pluginDescriptor));
        _stateManager.New(pluginDescriptor);
    }

    public Plugin? GetByDescriptor(PluginDescriptor pluginDescriptor)
    {
        Ensure.NotNull(pluginDescriptor, nameof(pluginDescriptor));
        return _stateManager.GetByDescriptor(pluginDescriptor);
    }

    public Plugin? GetBySessionId(string sessionId)
    {
        Ensure.NotEmpty(sessionId, nameof(sessionId));
        return _stateManager.GetBySessionId(sessionId);
    }
}
