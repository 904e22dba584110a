/*
 * Keeps the data in one file named pluginData.dat inside the project folder. Reading yields
 * nothing when the file is missing, and each write replaces the file.
 */
using System.IO;
using PrideZa.CheckbotPlugin.Common;

namespace PrideZa.PluginSystem.Services.KeyValueStorage
{
	internal class KeyValueStorageProjectStore : IKeyValueStorageStore
	{
		private const string FileName = "pluginData.dat";
		private readonly string _path;

		public KeyValueStorageProjectStore(string projectPath)
		{
			// GetFullPath resolves a relative project path against the current directory at
			// construction time.
			_path = Path.Combine(Path.GetFullPath(projectPath), FileName);
		}

		public Maybe<Stream> GetReadStream()
		{
			if (File.Exists(_path))
			{
				return File.OpenRead(_path)
					.ToMaybe<Stream>();
			}
			return Maybe<Stream>.Empty();
		}

		public Stream GetWriteStream()
		{
			// File.Create truncates an existing file, so each write starts from empty. The caller
			// disposes the stream.
			return File.Create(_path);
		}
	}
}
