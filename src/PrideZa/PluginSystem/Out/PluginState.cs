/*
 * Starts and stops plugins by descriptor. Each method checks the descriptor with Ensure.NotNull,
 * then hands the call and its cancellation token to the shared StateManager. Start yields the
 * plugin wrapper, or null, exactly as StateManager reports it.
 */
using System.Threading;
using System.Threading.Tasks;
using PrideZa.CheckbotPlugin.Common;
using PrideZa.PluginSystem.Managers;
using PrideZa.PluginSystem.PluginList.Descriptors;
using PrideZa.PluginSystem.Common;

namespace PrideZa.PluginSystem.Out;
using Plugin = PrideZa.PluginSystem.Common.Plugin;

internal class PluginState : IPluginState
{
    private readonly StateManager _stateManager;

    public PluginState(StateManager stateManager)
    {
        _stateManager = stateManager;
    }

    public Task<Plugin?> Start(PluginDescriptor pluginDescriptor, CancellationToken cancellationToken = default)
    {
        Ensure.NotNull(pluginDescriptor, nameof(pluginDescriptor));
        // The StateManager task is returned directly rather than awaited here, so its outcome
        // reaches the caller's await unchanged.
        return _stateManager.Start(pluginDescriptor, cancellationToken);
    }

    public Task Stop(PluginDescriptor pluginDescriptor, CancellationToken cancellationToken = default)
    {
        Ensure.NotNull(pluginDescriptor, nameof(pluginDescriptor));
        return _stateManager.Stop(pluginDescriptor, cancellationToken);
    }
}
