/*
 * Command a plugin system consumer can implement: exiting PrideZa.
 */
using System.Threading.Tasks;

namespace PrideZa.PluginSystem.PluginServices;

public interface IPluginCommands
{
    Task ExitPrideZa();
}
