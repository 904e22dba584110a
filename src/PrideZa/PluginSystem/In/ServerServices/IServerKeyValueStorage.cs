/*
 * Byte-valued key-value operations addressed by plugin session id; KeyValueStorageAdapter
 * implements them by resolving the session to a plugin.
 */
using System;
using System.Threading.Tasks;

namespace PrideZa.PluginSystem.In.ServerServices;

/// <summary>
/// Key-value storage provided by PrideZa.
/// </summary>
public interface IServerKeyValueStorage
{
    Task<ReadOnlyMemory<byte>?> Get(string sessionId, string key);

    Task<bool> Exists(string sessionId, string key);

    Task Set(string sessionId, string key, ReadOnlyMemory<byte> value);

    Task<bool> Delete(string sessionId, string key);
}
