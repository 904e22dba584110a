using System.Threading.Tasks;
using PrideZa.PluginSystem.In.ServerServices;
using PrideZa.PluginSystem.PluginServices;

namespace PrideZa.PluginSystem.ServerServices;

/// <summary>
/// Passes a plugin's requests to the host's commands.
/// </summary>
internal class ServerPluginService : IServerPluginService
{
    private readonly IPluginCommands _pluginCommands;
    private readonly IPluginPrideZa _pluginPrideZa;

    public ServerPluginService(IPluginCommands pluginCommands, IPluginPrideZa pluginPrideZa)
    {
        _pluginCommands = pluginCommands;
        _pluginPrideZa = pluginPrideZa;
    }

    public Task ExitPrideZa() => _pluginCommands.ExitPrideZa();

    public Task StartCheckConnection() => _pluginPrideZa.StartCheckConnection();
}
