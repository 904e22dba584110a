/*
 * Sends an action to one plugin chosen by descriptor, or broadcasts one without naming a plugin;
 * both calls take a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using PrideZa.PluginSystem.PluginList.Descriptors;

namespace PrideZa.PluginSystem.UseCases;

public interface IPluginActions
{
    Task Send(PluginDescriptor pluginDescriptor, PluginAction action, CancellationToken cancellationToken = default);
    Task Broadcast(PluginBroadcastAction action, CancellationToken cancellationToken = default);
}
