/*
 * Keeps each plugin's entries in memory, keyed by plugin and key, and persists the whole
 * collection after every change. Create loads existing items through the serializer before
 * construction, so a new instance starts with the stored contents. Get and Exists read only
 * memory. Set and any Delete that removes something update the dictionary and then await Store,
 * whose one-slot semaphore keeps full rewrites from overlapping.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.CheckbotPlugin.Common;
using PrideZa.PluginSystem.Common;
using PrideZa.PluginSystem.PluginServices;

namespace PrideZa.PluginSystem.Services.KeyValueStorage
{
	using Plugin = PrideZa.PluginSystem.Common.Plugin;
	public class KeyValueStorage : IPluginKeyValueStorage
	{
		private readonly KeyValueStorageSerializer		_serializer;
		private readonly ConcurrentDictionary<KVIndex, KVItem>	_data;
		private readonly SemaphoreSlim				_storeLock = new SemaphoreSlim(1, 1);

		public static async Task<KeyValueStorage> Create(IKeyValueStorageStore repository)
		{
			Ensure.NotNull(repository, nameof(repository));
			KeyValueStorageSerializer serializer = new KeyValueStorageSerializer(repository);
			IEnumerable<KVItem> items = await serializer.Load();
			return new KeyValueStorage(serializer, items);
		}

		/// <summary>
		/// Rejects an empty path or one that is not an existing directory before building a
		/// project-file store there.
		/// </summary>
		public Task<KeyValueStorage> Create(string projectPath)
		{
			Ensure.NotEmpty(projectPath, nameof(projectPath));

			if (!Directory.Exists(projectPath))
			{
				throw new ArgumentException("Path must be an existing directory.", nameof(projectPath));
			}

			return Create(new KeyValueStorageProjectStore(projectPath));
		}

		private KeyValueStorage(KeyValueStorageSerializer storage, IEnumerable<KVItem> items)
		{
			Ensure.NotNull(storage, nameof(storage));
			Ensure.NotNull(items, nameof(items));
			_serializer = storage;
			_data = GetData(items);
		}

		public async Task<bool> Delete(Plugin plugin, string key)
		{
			// Deleting a missing key returns false without rewriting the stored data.
			bool removed = _data.TryRemove(new KVIndex(plugin, key), out var _);
			if (removed)
			{
				await Store();
			}
			return removed;
		}

		public Task<bool> Exists(Plugin plugin, string key)
		{
			return Task.FromResult(_data.ContainsKey(new KVIndex(plugin, key)));
		}

		public Task<ReadOnlyMemory<byte>?> Get(Plugin plugin, string key)
        {
			// A missing key yields null rather than empty memory, so callers can tell an absent
			// entry from an empty value.
			ReadOnlyMemory<byte>? ret = null;

			if (_data.TryGetValue(new KVIndex(plugin, key), out var val))
            {
				ret = val.Value;
			}

			return Task.FromResult(ret); 
        }

		public async Task Set(Plugin plugin, string key, ReadOnlyMemory<byte> value)
        {
			KVIndex index = new KVIndex(plugin, key);
			// The indexer replaces any existing entry for the same plugin and key.
			_data[index] = new KVItem(index, value);
			await Store();
        }

		private async Task Store()
        {
			// Serializes a snapshot of all current values; writers take turns rewriting the
			// full file.
			await _storeLock.WaitAsync();
			try
			{
				await _serializer.Store(_data.Select(x => x.Value));
			}
			finally
			{
				_storeLock.Release();
			}
        }

		private static ConcurrentDictionary<KVIndex, KVItem> GetData(IEnumerable<KVItem> items)
		{
			// The ConcurrentDictionary constructor throws ArgumentException on duplicate keys, so
			// two stored items with the same index make loading fail.
			return new ConcurrentDictionary<KVIndex, KVItem>(items.Select(x => new KeyValuePair<KVIndex, KVItem>(x.Index, x)));
		}
	}
}
