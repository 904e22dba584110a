/*
 * Receives each plugin activity notice asynchronously, together with the plugin it concerns.
 */
using System.Threading.Tasks;
using PrideZa.PluginSystem.Common;

namespace PrideZa.PluginSystem.PluginServices;
using Plugin = PrideZa.PluginSystem.Common.Plugin;

public interface IPluginActivityObserver
{
    Task OnNext(Plugin plugin, PluginActivity activity);
}
