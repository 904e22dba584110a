/*
 * Supplies streams to load and save data; reading may be absent.
 */
using System.IO;
using PrideZa.CheckbotPlugin.Common;

namespace PrideZa.PluginSystem.Services.KeyValueStorage
{
	public interface IKeyValueStorageStore
	{
		Maybe<Stream> GetReadStream();
		Stream GetWriteStream();
	}
}
