/*
 * Registry contract: add a plugin by its descriptor and fetch it back by descriptor.
 */
using PrideZa.PluginSystem.Common;
using PrideZa.PluginSystem.PluginList.Descriptors;

namespace PrideZa.PluginSystem.Out;

public interface IPluginRepository
{
    void Add(PluginDescriptor pluginDescriptor);
    Plugin GetByDescriptor(PluginDescriptor pluginDescriptor);
}
