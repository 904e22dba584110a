/*
 * Reads and writes one JSON settings file on behalf of providers. FetchAsync returns values for
 * the requested keys, or an empty list when the file is missing. WriteAsync holds a per-path
 * semaphore while it loads the whole file, overlays the new values and rewrites it, so keys that
 * are not being written survive. Each stage opens and disposes its own ExclusiveFileStream before
 * the next one opens.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.FileLocking;
using PrideZa.SharedSettings.Extensions;
using PrideZa.SharedSettings.Helpers;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings.Providers
{
    public static class ProviderCommon
    {
        /// <summary>
        /// The semaphores are keyed by exact path string and never removed. They order writers only
        /// within this process, and FetchAsync does not take them.
        /// </summary>
        private static readonly ConcurrentDictionary<string, SemaphoreSlim> PathLocks = new ConcurrentDictionary<string, SemaphoreSlim>();
        public static async Task<List<object>> FetchAsync(SortedSet<Key> keys, string path, IFileWrapper fileWrapper, IStreamReaderWrapper readerWrapper, ISerializerService serializerService)
        {
            if (!fileWrapper.Exists(path))
            {
                return new List<object>();
            }

            using var fileStream = new ExclusiveFileStream(path, System.IO.FileMode.OpenOrCreate, System.IO.FileOptions.None);
            using var streamReader = readerWrapper.StreamReader(fileStream);
            var json = await streamReader.ReadToEndAsync();
            // The selector keeps only the values. ExportService pairs them with its keys by
            // position.
            return serializerService.Deserialize<object>(json, keys, (key, value) => value).ToList();
        }

        public static async Task WriteAsync(SortedDictionary<Key, object> values, string path, IStreamWriterWrapper writerWrapper, ISerializerService serializerService)
        {
            // Under a race GetOrAdd may build an extra semaphore, but every caller gets back and
            // waits on the single stored one.
            var pathLock = PathLocks.GetOrAdd(path, _ => new SemaphoreSlim(1, 1));
            await pathLock.WaitAsync();
            try
            {
                // Reading, merging and rewriting all happen inside the lock, so two writes to one
                // path cannot interleave and drop each other's keys.
                var existingValues = await LoadExistingValuesAsync(path, serializerService);
                var json = serializerService.Serialize(MergeValues(existingValues, values));
                await WriteJsonToFileAsync(json, path, writerWrapper);
            }
            finally
            {
                pathLock.Release();
            }
        }

        private static async Task<SortedDictionary<Key, object>> LoadExistingValuesAsync(string path, ISerializerService serializerService)
        {
            if (!System.IO.File.Exists(path))
            {
                return new SortedDictionary<Key, object>();
            }

            using var fileStream = new ExclusiveFileStream(path, System.IO.FileMode.OpenOrCreate, System.IO.FileOptions.None);
            using var streamReader = new System.IO.StreamReader(fileStream);
            var json = await streamReader.ReadToEndAsync();
            // The using declarations dispose the reader and stream when this method returns. That
            // releases the file before WriteJsonToFileAsync reopens it.
            return serializerService.Deserialize(json, (key, value) => new KeyValuePair<Key, object>(key, value)).ToSortedDictionary();
        }

        private static SortedDictionary<Key, object> MergeValues(SortedDictionary<Key, object> existingValues, SortedDictionary<Key, object> newValues)
        {
            // Mutates and returns existingValues: new values overwrite matching keys and other new
            // keys are added. For example, a file holding {a:1,b:2} plus new {b:3,c:4} gives
            // {a:1,b:3,c:4}.
            foreach (var newValue in newValues)
            {
                if (existingValues.ContainsKey(newValue.Key))
                {
                    existingValues[newValue.Key] = newValue.Value;
                }
                else
                {
                    existingValues.Add(newValue.Key, newValue.Value);
                }
            }

            return existingValues;
        }

        private static async Task WriteJsonToFileAsync(string json, string path, IStreamWriterWrapper writerWrapper)
        {
            // FileMode.Create truncates an existing file. streamWriter is disposed before
            // fileStream, so the JSON is flushed before the stream closes.
            using var fileStream = new ExclusiveFileStream(path, System.IO.FileMode.Create, System.IO.FileOptions.None);
            using var streamWriter = writerWrapper.StreamWriter(fileStream);
            await streamWriter.WriteAsync(json);
        }
    }
}
