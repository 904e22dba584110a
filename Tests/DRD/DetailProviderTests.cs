using System.Collections.Generic;
using DRDModeler.Service;
using PrideZa.SharedSettings.Models;
using Xunit;

namespace Tests.DRD
{
    public class DetailProviderTests
    {
        // settings are written under the key's text "A.B:2" and read back by key; a later write
        // under the same key replaces the value, other keys find nothing
        [Fact]
        public void WrittenSettingsAreFetchedByKey()
        {
            var store = new Dictionary<string, object>();
            var provider = new DetailProvider(store);
            Key key = new Key(new[] { "A", "B" }).AddVersion(2);

            provider.WriteAsync(new SortedDictionary<Key, object> { [key] = 5 }).Wait();
            provider.WriteAsync(new SortedDictionary<Key, object> { [key] = 7 }).Wait();

            Assert.Equal(new[] { "A.B:2" }, store.Keys);
            Assert.Equal(new object[] { 7 }, provider.FetchAsync(new SortedSet<Key> { key }).Result);
            Assert.Empty(provider.FetchAsync(new SortedSet<Key> { new Key(new[] { "A", "B" }) }).Result);
        }
    }
}
