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
    /// <summary>
    /// Switches to a fresh storage whenever the open project changes, so plugin data follows the
    /// current project folder.
    /// </summary>
    internal class KVStorageAdapter : IPluginKeyValueStorage
    {
        private PluginSystem.Services.KeyValueStorage.KeyValueStorage _keyValueStorage;

        public KVStorageAdapter(IStore<State> store)
        {
            // DistinctUntilChanged avoids reloading the file on store updates that keep the same
            // project; null projects are skipped.
            store.DistinctUntilChanged(x => x.Project)
                .Where(x => x.Project != null)
                .Subscribe(async x =>
                {
                    // The async lambda runs unawaited, so calls arriving before loading finishes
                    // still reach the previous storage, or a null field if no project has loaded
                    // yet.
                    _keyValueStorage = await PluginSystem.Services.KeyValueStorage.KeyValueStorage
                        .Create(new KeyValueStorageProjectStore(x.Project.ProjectLocation.Root));
                });
        }

        public Task<bool> Delete(Plugin plugin, string key)
        {
            return _keyValueStorage.Delete(plugin, key);
        }

        public Task<bool> Exists(Plugin plugin, string key)
        {
            return _keyValueStorage.Exists(plugin, key);
        }

        public Task<ReadOnlyMemory<byte>?> Get(Plugin plugin, string key)
        {
            return _keyValueStorage.Get(plugin, key);
        }

        public Task Set(Plugin plugin, string key, ReadOnlyMemory<byte> value)
        {
            return _keyValueStorage.Set(plugin, key, value);
        }
    }
}
