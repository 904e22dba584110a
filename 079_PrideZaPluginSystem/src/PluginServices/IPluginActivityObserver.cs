using System.Threading.Tasks;
using PrideZa.PluginSystem.Common;

namespace PrideZa.PluginSystem.PluginServices;

/// <summary>
/// Receives activity notices; ActivityManager awaits all observers together.
/// </summary>
public interface IPluginActivityObserver
{
    Task OnNext(Plugin plugin, PluginActivity activity);
}
