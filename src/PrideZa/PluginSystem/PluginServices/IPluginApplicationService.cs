/*
 * Settings lookups that the consumer supplies, keyed by plugin; ApplicationServiceAdapter calls
 * these after mapping a session id to its plugin.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PrideZa.CheckbotPlugin.Models;

namespace PrideZa.PluginSystem.PluginServices;

/// <summary>
/// Defined application interface of PrideZa.
/// </summary>
public interface IPluginApplicationService
{
    Task<string?> GetSettings(Common.Plugin plugin, string key);

    Task<IReadOnlyCollection<SettingsValue>> GetAllSettings(Common.Plugin plugin);
}
