using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.SharedSettings.Helpers;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings.Providers;

/// <summary>
/// Settings kept in one file; a write keeps the values of the other keys already in it.
/// </summary>
public class FileProvider : IReadOnlyProvider, IWriteOnlyProvider
{
	private readonly string path;
	private readonly IFileWrapper fileWrapper;
	private readonly IStreamReaderWrapper readerWrapper;
	private readonly IStreamWriterWrapper writerWrapper;
	private readonly ISerializerService serializerService;

	public FileProvider(string path, IFileWrapper fileWrapper, IStreamReaderWrapper readerWrapper, IStreamWriterWrapper writerWrapper, ISerializerService serializerService)
	{
		this.path = path;
		this.fileWrapper = fileWrapper;
		this.readerWrapper = readerWrapper;
		this.writerWrapper = writerWrapper;
		this.serializerService = serializerService;
	}

	public Task<List<object>> FetchAsync(SortedSet<Key> keys, CancellationToken cancellationToken = default)
	{
		return ProviderCommon.FetchAsync(keys, path, fileWrapper, readerWrapper, serializerService);
	}

	public Task WriteAsync(SortedDictionary<Key, object> items, CancellationToken cancellationToken = default)
	{
		return ProviderCommon.WriteAsync(items, path, writerWrapper, serializerService);
	}
}
