using System.Threading;
using System.Threading.Tasks;
using PrideZa.PluginSystem.Common;
using PrideZa.PluginSystem.PluginList.Descriptors;

namespace PrideZa.PluginSystem.Out;

/// <summary>
/// Starts and stops plugins by descriptor.
/// </summary>
public interface IPluginState
{
    /// <summary>
    /// Starts the specified plugin.
    /// </summary>
    Task<PrideZa.PluginSystem.Common.Plugin?> Start(PluginDescriptor pluginDescriptor, CancellationToken cancellationToken = default);

    /// <summary>
    /// Stops the specified plugin.
    /// </summary>
    Task Stop(PluginDescriptor pluginDescriptor, CancellationToken cancellationToken = default);
}
