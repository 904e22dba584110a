/*
 * Exports and imports settings for one root model as a sorted key-value map. Chained For calls
 * gather keys from KeyBuilder into one set, and ExportAsync fetches values for that set and
 * serializes the non-null ones. ImportAsync ignores that set. It builds keys for the whole root
 * type, deserializes against them and passes the result to a write provider.
 */
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.SharedSettings
{
    public class ExportService<TRoot> where TRoot : IRoot, new()
    {
        readonly IKeyBuilder<TRoot> keyBuilder;
        readonly ISerializerService serializerService;
        /// <summary>
        /// The set grows with every For call and is never cleared. Keys repeated across calls
        /// merge.
        /// </summary>
        readonly SortedSet<Key> keysToExport = new();

        public ExportService(IKeyBuilder<TRoot> keyBuilder, ISerializerService serializerService)
        {
            this.keyBuilder = keyBuilder;
            this.serializerService = serializerService;
        }

        public async Task<string> ExportAsync(IReadOnlyProvider provider, CancellationToken cancellationToken = default)
        {
            var values = await provider.FetchAsync(keysToExport, cancellationToken);
            // Zip pairs keys and values by position, so the provider must return values in this
            // set's order. Zip stops at the shorter sequence, so the empty list
            // ProviderCommon.FetchAsync returns for a missing file gives an empty export.
            var keyValues = keysToExport.Zip(values, (key, value) => new { key, value });
            var keysAndValues = new SortedDictionary<Key, object>();
            foreach (var keyValue in keyValues)
            {
                if (keyValue.value != null)
                {
                    keysAndValues.Add(keyValue.key, keyValue.value);
                }
            }
            return serializerService.Serialize(keysAndValues);
        }

        public ExportService<TRoot> For<T>(Expression<Func<TRoot, T>> callChain)
        {
            var keys = keyBuilder.BuildKeys(callChain);
            keysToExport.UnionWith(keys);
            return this;
        }

        public async Task ImportAsync(string settingsInJson, IWriteOnlyProvider provider, CancellationToken cancellationToken)
        {
            // An identity lambda gives an empty name prefix, so the keys cover every leaf of
            // TRoot.
            var fullScanKeys = keyBuilder.BuildKeys<TRoot>(root => root);
            var keyValuePairs = serializerService.Deserialize(settingsInJson, fullScanKeys, (key, value) => new KeyValuePair<Key, object>(key, value));
            var keysAndValues = new SortedDictionary<Key, object>();
            foreach (var keyValuePair in keyValuePairs)
            {
                // Add throws if the deserializer yields the same key twice.
                keysAndValues.Add(keyValuePair.Key, keyValuePair.Value);
            }

            await provider.WriteAsync(keysAndValues, cancellationToken);
        }
    }
}
