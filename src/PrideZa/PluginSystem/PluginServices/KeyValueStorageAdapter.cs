/*
 * Implements the session-addressed IServerKeyValueStorage on top of the consumer-supplied
 * IPluginKeyValueStorage. Every operation checks both the session id and the key with
 * Ensure.NotEmpty. It then resolves the session to a plugin through the shared StateManager and
 * returns the consumer's task unchanged.
 */
using System;
using System.Threading.Tasks;
using PrideZa.CheckbotPlugin.Common;
using PrideZa.PluginSystem.In.ServerServices;
using PrideZa.PluginSystem.Managers;
using PrideZa.PluginSystem.PluginServices;

namespace PrideZa.PluginSystem.PluginServices;

internal class KeyValueStorageAdapter : IServerKeyValueStorage
{
    private readonly IPluginKeyValueStorage _pluginKeyValueStorage;
    /// <summary>
    /// This is the container's single StateManager, shared with PluginActions and the other
    /// adapters.
    /// </summary>
    private readonly StateManager _stateManager;

    public KeyValueStorageAdapter(IPluginKeyValueStorage pluginKeyValueStorage, StateManager stateManager)
    {
        _pluginKeyValueStorage = pluginKeyValueStorage;
        _stateManager = stateManager;
    }

    public Task<bool> Delete(string sessionId, string key)
    {
        Ensure.NotEmpty(sessionId, nameof(sessionId));
        Ensure.NotEmpty(key, nameof(key));
        return _pluginKeyValueStorage.Delete(_stateManager.GetBySessionId(sessionId), key);
    }

    public Task<bool> Exists(string sessionId, string key)
    {
        Ensure.NotEmpty(sessionId, nameof(sessionId));
        Ensure.NotEmpty(key, nameof(key));
        return _pluginKeyValueStorage.Exists(_stateManager.GetBySessionId(sessionId), key);
    }

    public Task<ReadOnlyMemory<byte>?> Get(string sessionId, string key)
    {
        Ensure.NotEmpty(sessionId, nameof(sessionId));
        Ensure.NotEmpty(key, nameof(key));
        return _pluginKeyValueStorage.Get(_stateManager.GetBySessionId(sessionId), key);
    }

    public Task Set(string sessionId, string key, ReadOnlyMemory<byte> value)
    {
        Ensure.NotEmpty(sessionId, nameof(sessionId));
        Ensure.NotEmpty(key, nameof(key));
        // The value bytes get no Ensure check, so an empty value reaches the consumer as is.
        return _pluginKeyValueStorage.Set(_stateManager.GetBySessionId(sessionId), key, value);
    }
}
