using System;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.PluginSystem.Common;
using PrideZa.PluginSystem.PluginList.Descriptors;

namespace PrideZa.PluginSystem.Out;

/// <summary>
/// A common interface for plugin managers.
/// </summary>
public interface IPluginState
{
    /// <summary>
    /// Starts the plugin if it is not already started.
    /// The method awaits the completion of the plugin's handshake request.
    /// </summary>
    /// <param name="pluginDescriptor">Descriptor of the plugin.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <exception cref="ArgumentException">Plugin with a given name is already started or cannot be found.</exception>
    Task<Plugin> Start(PluginDescriptor pluginDescriptor, CancellationToken cancellationToken = default);

    /// <summary>
    /// Stops the plugin if it is started.
    /// </summary>
    /// <param name="pluginDescriptor">Descriptor of the plugin.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <exception cref="ArgumentException">Plugin with a given name is not started or cannot be found.</exception>
    Task Stop(PluginDescriptor pluginDescriptor, CancellationToken cancellationToken = default);

    /// <summary>
    /// Terminates the plugin application.
    /// </summary>
    /// <param name="plugin">Plugin to be terminated.</param>
    Task Terminate(PluginDescriptor plugin);
}
