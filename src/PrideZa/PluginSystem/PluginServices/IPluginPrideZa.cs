/*
 * Plugin-side command for starting a PrideZa connection check.
 */
using System.Threading.Tasks;

namespace PrideZa.PluginSystem.PluginServices;

public interface IPluginPrideZa
{
    Task StartCheckConnection();
}
