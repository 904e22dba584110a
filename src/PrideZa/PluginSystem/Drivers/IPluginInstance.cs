using System.Threading.Tasks;

namespace PrideZa.PluginSystem.Drivers;

/// <summary>
/// A started plugin process; Exited ends with true when the process exited without error.
/// </summary>
internal interface IPluginInstance
{
    Task<bool> Exited { get; }
}
