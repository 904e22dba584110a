/*
 * Forwards plugin key-value calls to a KeyValueStorage that follows the application store's
 * current project. Whenever State.Project changes to a non-null value, storage is loaded from that
 * project's root folder and replaces the one in use. Calls made before the first load completes
 * wait on a task that the first load finishes.
 */
using System;
using System.Threading.Tasks;
using PrideZa.PluginSystem.Common;
using PrideZa.PluginSystem.PluginServices;
using PrideZa.PluginSystem.Services.KeyValueStorage;
using PrideZa.Store.States;
using Redux;
using System.Reactive.Linq;

namespace PrideZa.CheckbotPlugins
{
    using Plugin = PrideZa.PluginSystem.Common.Plugin;
    internal class KVStorageAdapter : IPluginKeyValueStorage
    {
        /// <summary>
        /// Null until the first project's storage finishes loading, then replaced on each later
        /// project change.
        /// </summary>
        private PluginSystem.Services.KeyValueStorage.KeyValueStorage _keyValueStorage;

        /// <summary>
        /// Asynchronous continuations keep callers awaiting the first storage from resuming inline
        /// inside the subscription callback.
        /// </summary>
        private readonly TaskCompletionSource<PluginSystem.Services.KeyValueStorage.KeyValueStorage> _firstStorage =
            new TaskCompletionSource<PluginSystem.Services.KeyValueStorage.KeyValueStorage>(TaskCreationOptions.RunContinuationsAsynchronously);

        public KVStorageAdapter(IStore<State> store)
        {
            // Reacts only when Project changes. A null project is filtered out, so the last loaded
            // storage stays in use.
            store.DistinctUntilChanged(x => x.Project)
                .Where(x => x.Project != null)
                .Subscribe(async x =>
                {
                    // The async lambda runs unawaited, so calls arriving before loading finishes
                    // still reach the previous storage; calls made before the first project has
                    // loaded wait for its storage.
                    _keyValueStorage = await PluginSystem.Services.KeyValueStorage.KeyValueStorage
                        .Create(new KeyValueStorageProjectStore(x.Project.ProjectLocation.Root));
                    // Only the first successful load completes this task; later TrySetResult calls
                    // return false and change nothing.
                    _firstStorage.TrySetResult(_keyValueStorage);
                });
        }

        private Task<PluginSystem.Services.KeyValueStorage.KeyValueStorage> GetStorage()
        {
            // The field is read once so the null check and the returned value refer to the same
            // storage.
            var storage = _keyValueStorage;
            return storage != null ? Task.FromResult(storage) : _firstStorage.Task;
        }

        public async Task<bool> Delete(Plugin plugin, string key)
        {
            return await (await GetStorage()).Delete(plugin, key);
        }

        public async Task<bool> Exists(Plugin plugin, string key)
        {
            return await (await GetStorage()).Exists(plugin, key);
        }

        public async Task<ReadOnlyMemory<byte>?> Get(Plugin plugin, string key)
        {
            return await (await GetStorage()).Get(plugin, key);
        }

        public async Task Set(Plugin plugin, string key, ReadOnlyMemory<byte> value)
        {
            await (await GetStorage()).Set(plugin, key, value);
        }
    }
}
