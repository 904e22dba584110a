using System.Threading.Tasks;
using PrideZa.CheckbotPlugin.Models;

namespace PrideZa.PluginSystem.In.ServerServices;

/// <summary>
/// Receives the events the host sends to one plugin.
/// </summary>
public interface IServerEventObserver
{
    Task OnNext(Event evt);
}
