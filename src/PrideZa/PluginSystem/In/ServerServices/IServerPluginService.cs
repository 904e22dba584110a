/*
 * Server-side commands to exit PrideZa and to start a connection check.
 */
using PrideZa.CheckbotPlugin.Common;
using System.Threading.Tasks;

namespace PrideZa.PluginSystem.In.ServerServices;

public interface IServerPluginService
{
    Task ExitPrideZa();

    Task StartCheckConnection();
}
