using System;
using MessagePack;

namespace PrideZa.PluginSystem.Services.KeyValueStorage
{
	/// <summary>
	/// One stored value with its key, as written to the storage stream.
	/// </summary>
	[MessagePackObject]
	public sealed class KVItem
	{
		[Key(0)]
		public KVIndex Index { get; }

		[Key(1)]
		public ReadOnlyMemory<byte> Value { get; }

		public KVItem(KVIndex index, ReadOnlyMemory<byte> value)
		{
			Index = index;
			Value = value;
		}
	}
}
