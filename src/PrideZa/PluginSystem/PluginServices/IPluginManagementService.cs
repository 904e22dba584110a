/*
 * Services a plugin can use, each call naming the plugin it serves: reading application settings,
 * reading project info, the model and its objects, and a key-value store of byte values.
 */
using System;
using PrideZa.CheckbotPlugin.Models;
using PrideZa.PluginSystem.Common;
using SyneLin.OpenModel;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrideZa.PluginSystem.PluginServices;
using Plugin = PrideZa.PluginSystem.Common.Plugin;

public interface IPluginApplicationService
{
    Task<IReadOnlyCollection<SettingsValue>> GetAllSettings(Plugin plugin);
    Task<string?> GetSettings(Plugin plugin, string key);
}

public interface IPluginProjectService
{
    Task<ProjectInfo> GetInfo(Plugin plugin);
    Task<OpenModelContainer> GetModel(Plugin plugin, ModelExportOptions options);
    Task<IReadOnlyCollection<ModelObject>> ListObjects(Plugin plugin);
    /// <summary>
    /// Exports only the listed objects, with the same kind of export options that GetModel takes.
    /// </summary>
    Task<OpenModelContainer> GetObjects(Plugin plugin, List<ModelObject> objects, ModelExportOptions options);
}

public interface IPluginKeyValueStorage
{
    Task<bool> Delete(Plugin plugin, string key);
    Task<bool> Exists(Plugin plugin, string key);
    Task<ReadOnlyMemory<byte>?> Get(Plugin plugin, string key);
    Task Set(Plugin plugin, string key, ReadOnlyMemory<byte> value);
}
