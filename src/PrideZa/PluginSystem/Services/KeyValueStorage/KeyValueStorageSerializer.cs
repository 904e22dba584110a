/*
 * Converts KVItem collections to and from MessagePack bytes with LZ4 block-array compression,
 * using streams from the store. When the store offers no read stream, Load yields an empty
 * sequence, so a project without saved data starts empty. Store writes the full collection to a
 * fresh write stream.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using PrideZa.CheckbotPlugin.Common;
using MessagePack;

namespace PrideZa.PluginSystem.Services.KeyValueStorage
{
	internal class KeyValueStorageSerializer
	{
		private static readonly MessagePackSerializerOptions SerializerOptions =
			MessagePackSerializerOptions.Standard
				.WithCompression(MessagePackCompression.Lz4BlockArray);
		private readonly IKeyValueStorageStore _repository;

		public KeyValueStorageSerializer(IKeyValueStorageStore repository)
		{
			_repository = repository;
		}

		public Task<IEnumerable<KVItem>> Load()
        {
			// Map runs ReadStream only when a read stream exists.
			Maybe<Task<IEnumerable<KVItem>>> itemsTask = _repository.GetReadStream()
				.Map(ReadStream);
			return itemsTask
				.GetOrElse(Task.FromResult(Enumerable.Empty<KVItem>()));
		}

		public async Task Store(IEnumerable<KVItem> items)
        {
			// Disposing the stream after serializing closes the file before the next Store opens
			// it again.
			using (Stream stream = _repository.GetWriteStream())
			{
				await MessagePackSerializer.SerializeAsync(stream, items, SerializerOptions);
			}
        }

		private static async Task<IEnumerable<KVItem>> ReadStream(Stream stream)
		{
			// Takes ownership of the stream from the store and disposes it after deserializing.
			using (stream)
			{
				return await MessagePackSerializer.DeserializeAsync<IEnumerable<KVItem>>(
					stream, SerializerOptions);
			}
		}
	}
}
