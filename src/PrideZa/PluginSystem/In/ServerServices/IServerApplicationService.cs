/*
 * Exposes settings lookups to the server side, keyed by a plugin session id rather than a plugin
 * object.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PrideZa.CheckbotPlugin.Models;

namespace PrideZa.PluginSystem.In.ServerServices;

/// <summary>
/// Defines application-related functions of PrideZa.
/// </summary>
public interface IServerApplicationService
{
    Task<IReadOnlyCollection<SettingsValue>> GetAllSettings(string sessionId);

    Task<string?> GetSettings(string sessionId, string key);
}
