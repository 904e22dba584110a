using PrideZa.PluginSystem.Common;
using PrideZa.PluginSystem.PluginList.Descriptors;

namespace PrideZa.PluginSystem.Out;
using Plugin = PrideZa.PluginSystem.Common.Plugin;

/// <summary>
/// Provides access to all added plugins.
/// </summary>
public interface IPluginRepository
{
    /// <summary>
    /// Adds a new plugin to the repository.
    /// </summary>
    void Add(PluginDescriptor pluginDescriptor);

    /// <summary>
    /// Gets plugin wrapper by plugin descriptor.
    /// </summary>
    Plugin? GetByDescriptor(PluginDescriptor pluginDescriptor);

    /// <summary>
    /// Gets plugin wrapper by plugin session identifier.
    /// </summary>
    Plugin? GetBySessionId(string sessionId);
}
