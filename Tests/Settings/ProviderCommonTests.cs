using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using PrideZa.SharedSettings;
using PrideZa.SharedSettings.Helpers;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;
using Xunit;

namespace Tests.Settings
{
    public class ProviderCommonTests
    {
        // a plain "key=value" line a setting, values kept as text
        private sealed class LineSerializer : ISerializerService
        {
            public string Serialize(SortedDictionary<Key, object> values) =>
                string.Join("\n", values.Select(pair => pair.Key + "=" + pair.Value));

            public IEnumerable<T> Deserialize<T>(string text, Func<Key, object, T> selector) =>
                text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(line => line.Split('='))
                    .Select(pair => selector((Key)pair[0], pair[1]));

            public IEnumerable<T> Deserialize<T>(string text, SortedSet<Key> keys, Func<Key, object, T> selector) =>
                throw new NotSupportedException();
        }

        private static SortedDictionary<Key, object> Values(params string[] pairs) =>
            new SortedDictionary<Key, object>(pairs.Select(pair => pair.Split('=')).ToDictionary(pair => (Key)pair[0], pair => (object)pair[1]));

        // writing merges into the file: keys not written are kept, a written key takes the new
        // value, new keys join, and the file is rewritten whole (in key order)
        [Fact]
        public async Task WriteKeepsOtherSettingsOfTheFileAndOverwritesTheWrittenOnes()
        {
            string path = Path.Combine(Path.GetTempPath(), "hT7-settings-" + Guid.NewGuid() + ".txt");
            try
            {
                var serializer = new LineSerializer();
                await ProviderCommon.WriteAsync(Values("A.x:1=long text one", "B.y:1=2"), path, new StreamWriterWrapper(), serializer);
                Assert.Equal("A.x:1=long text one\nB.y:1=2", File.ReadAllText(path));

                await ProviderCommon.WriteAsync(Values("B.y:1=3", "C.z:2=4"), path, new StreamWriterWrapper(), serializer);
                Assert.Equal("A.x:1=long text one\nB.y:1=3\nC.z:2=4", File.ReadAllText(path));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
