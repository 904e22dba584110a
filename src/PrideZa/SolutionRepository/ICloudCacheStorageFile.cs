using System;
using System.Linq;
using System.Threading.Tasks;

namespace PrideZa.SolutionRepository
{
	/// <summary>
	/// A services providing storing and loading of entities from a cache file.
	/// </summary>
	public interface ICloudCacheStorageFile : IDisposable
	{
		/// <summary>
		/// Reports whether the cache file holds no stored data yet.
		/// </summary>
		bool IsEmpty();

		Task<byte[]> ReadDataAsync();

		/// <summary>
		/// Stores the given bytes as the cache file contents.
		/// </summary>
		Task StoreDataAsync(byte[] data);
	}
}
