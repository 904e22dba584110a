/*
 * Byte-valued key-value store keyed per plugin; KeyValueStorageAdapter forwards session-addressed
 * calls here after resolving the plugin.
 */
using System;
using System.Threading.Tasks;

namespace PrideZa.PluginSystem.PluginServices;

public interface IPluginKeyValueStorage
{
    Task<ReadOnlyMemory<byte>?> Get(Common.Plugin plugin, string key);

    Task<bool> Exists(Common.Plugin plugin, string key);

    Task Set(Common.Plugin plugin, string key, ReadOnlyMemory<byte> value);

    Task<bool> Delete(Common.Plugin plugin, string key);
}
