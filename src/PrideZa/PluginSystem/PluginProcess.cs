/*
 * Immutable pairing of a plugin with its running instance and a session id. The public constructor
 * creates a fresh id. The With methods copy the record and keep that id, so the id stays fixed
 * while the plugin or instance is replaced.
 */
using System;
using PrideZa.PluginSystem.Common;
using PrideZa.PluginSystem.Drivers;

namespace PrideZa.PluginSystem;
using Plugin = PrideZa.PluginSystem.Common.Plugin;

internal record PluginProcess
{
    public Plugin Plugin { get; }

    public IPluginInstance? Instance { get; }

    public string SessionId { get; }

    public PluginProcess(Plugin plugin)
    {
        Plugin = plugin;
        SessionId = GenerateCommunicationId();
    }

    private PluginProcess(Plugin plugin, IPluginInstance? instance, string communicationId)
    {
        Plugin = plugin;
        Instance = instance;
        SessionId = communicationId;
    }

    public PluginProcess WithPlugin(Plugin plugin) => new PluginProcess(plugin, Instance, SessionId);

    public PluginProcess WithInstance(IPluginInstance instance) => new PluginProcess(Plugin, instance, SessionId);

    /// <summary>
    /// Format "N" gives 32 hex digits with no hyphens.
    /// </summary>
    private static string GenerateCommunicationId() => Guid.NewGuid().ToString("N");
}
