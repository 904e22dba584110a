using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.CheckbotPlugin.Common;
using PrideZa.PluginSystem.Common;
using PrideZa.PluginSystem.PluginList.Descriptors;
using PrideZa.PluginSystem.Services.KeyValueStorage;
using Xunit;

namespace Tests.Plugins
{
    public class KeyValueStorageTests
    {
        private static Plugin Plugin(string name) => new Plugin(new PluginDescriptor(name, new ExecutableDriverDescriptor(name + ".exe")));

        private static string Folder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "kv-" + Guid.NewGuid().ToString("N"))).FullName;

        // opened on the project folder as the checkbot's storage adapter does
        private static Task<KeyValueStorage> Open(string folder) => KeyValueStorage.Create(new KeyValueStorageProjectStore(folder));

        // values are kept by plugin and key, a later Set overwrites, and all of them come back
        // from pluginData.dat when the project is opened again
        [Fact]
        public async Task ValuesSurviveReopeningTheProject()
        {
            string folder = Folder();
            Plugin a = Plugin("a"), b = Plugin("b");
            var storage = await Open(folder);
            await storage.Set(a, "k", new byte[] { 1 });
            await storage.Set(b, "k", new byte[] { 2, 3 });
            await storage.Set(a, "k", new byte[] { 4 });

            var reopened = await Open(folder);
            Assert.True(File.Exists(Path.Combine(folder, "pluginData.dat")));
            Assert.Equal(new byte[] { 4 }, (await reopened.Get(a, "k")).Value.ToArray());
            Assert.Equal(new byte[] { 2, 3 }, (await reopened.Get(b, "k")).Value.ToArray());
            Assert.False(await reopened.Exists(a, "other"));

            // a removal is written at once; removing it again finds nothing
            Assert.True(await reopened.Delete(a, "k"));
            Assert.False(await reopened.Delete(a, "k"));
            var third = await Open(folder);
            Assert.Null(await third.Get(a, "k"));
            Assert.True(await third.Exists(b, "k"));
        }

        // a project without the file opens empty, and a delete that finds nothing writes no file
        [Fact]
        public async Task NewProjectOpensEmptyAndAMissDoesNotWrite()
        {
            string folder = Folder();
            var storage = await Open(folder);
            Assert.Null(await storage.Get(Plugin("a"), "k"));
            Assert.False(await storage.Delete(Plugin("a"), "k"));
            Assert.False(File.Exists(Path.Combine(folder, "pluginData.dat")));
        }

        // the file takes one writer at a time (File.Create shares nothing): two plugins setting at
        // once take turns rewriting it instead of the second failing
        [Fact]
        public async Task OverlappingSetsTakeTurnsWriting()
        {
            var store = new OneWriterStore();
            var storage = await KeyValueStorage.Create(store);
            Task first = storage.Set(Plugin("a"), "k", new byte[] { 1 });
            Task second = storage.Set(Plugin("b"), "k", new byte[] { 2 });
            await Task.WhenAll(first, second);
            Assert.Equal(2, store.Writes);
        }

        private sealed class OneWriterStore : IKeyValueStorageStore
        {
            private int _open;
            public int Writes;

            public Maybe<Stream> GetReadStream() => Maybe<Stream>.Empty();

            public Stream GetWriteStream()
            {
                if (Interlocked.Increment(ref _open) > 1)
                {
                    Interlocked.Decrement(ref _open);
                    throw new IOException("The file is used by another writer.");
                }
                Writes++;
                return new SlowStream(() => Interlocked.Decrement(ref _open));
            }

            private sealed class SlowStream : MemoryStream
            {
                private Action _closed;

                public SlowStream(Action closed) { _closed = closed; }

                public override async Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
                {
                    await Task.Delay(20);
                    await base.WriteAsync(buffer, offset, count, cancellationToken);
                }

                public override async Task FlushAsync(CancellationToken cancellationToken)
                {
                    await Task.Delay(20);
                }

                protected override void Dispose(bool disposing)
                {
                    Interlocked.Exchange(ref _closed, null)?.Invoke();
                    base.Dispose(disposing);
                }
            }
        }
    }
}
