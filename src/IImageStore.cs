/*
 * Contract for storing image bytes under a Guid key and loading them singly or as a batch.
 */
using System.Collections.Concurrent;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

public interface IImageStore
{
	void AddImage(Guid key, byte[] bytes);
	bool ImageExists(Guid key);
	Task<byte[]> LoadImageAsync(Guid key);
	Task<ConcurrentDictionary<Guid, byte[]>> LoadImagesAsync(IEnumerable<Guid> designItemIds);
}
