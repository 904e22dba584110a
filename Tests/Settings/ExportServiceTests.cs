using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PrideZa.SharedSettings;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Models.Codes.Detail;
using PrideZa.SharedSettings.Providers;
using Xunit;

namespace Tests.Settings
{
    public class ExportServiceTests
    {
        // the stored settings: the n-th key asked for has the value n, odd ones are unset
        private sealed class Stored : IReadOnlyProvider
        {
            public List<Key> Asked;
            public Task<List<object>> FetchAsync(SortedSet<Key> keys, CancellationToken cancellationToken = default)
            {
                Asked = keys.ToList();
                return Task.FromResult(keys.Select((key, n) => n % 2 == 0 ? (object)n : null).ToList());
            }
        }

        private sealed class Serializer : ISerializerService
        {
            public SortedDictionary<Key, object> Written;
            public string Serialize(SortedDictionary<Key, object> values) { Written = values; return "json"; }
            public IEnumerable<T> Deserialize<T>(string text, Func<Key, object, T> selector) => throw new NotSupportedException();
            public IEnumerable<T> Deserialize<T>(string text, SortedSet<Key> keys, Func<Key, object, T> selector) => throw new NotSupportedException();
        }

        // the export asks the store once for every leaf key of the chosen paths (a path chosen twice
        // counts once) and writes each key with its own value, leaving unset ones out
        [Fact]
        public async Task ExportWritesTheSetValuesOfTheChosenKeys()
        {
            var serializer = new Serializer();
            var export = new ExportService<DetailEN>(new KeyBuilder<DetailEN>(new ConvertersProvider(new JsonConverter[0])), serializer)
                .For(root => root.AnalysisAndChecks)
                .For(root => root.AnalysisAndChecks);
            var stored = new Stored();

            Assert.Equal("json", await export.ExportAsync(stored));

            // AnalysisAndChecks holds 8 settings; values 0, 2, 4, 6 are set
            Assert.Equal(8, stored.Asked.Count);
            Assert.Equal(new[] { 0, 2, 4, 6 }.Select(n => stored.Asked[n].ToString()), serializer.Written.Keys.Select(k => k.ToString()));
            Assert.Equal(new object[] { 0, 2, 4, 6 }, serializer.Written.Values);
        }
    }
}
