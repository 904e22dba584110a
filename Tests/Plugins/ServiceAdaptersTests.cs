using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.CheckbotPlugin.Models;
using PrideZa.PluginSystem;
using PrideZa.PluginSystem.Drivers;
using PrideZa.PluginSystem.Managers;
using PrideZa.PluginSystem.PluginList.Descriptors;
using PrideZa.PluginSystem.PluginServices;
using PrideZa.PluginSystem.Tools;
using Xunit;
using Plugin = PrideZa.PluginSystem.Common.Plugin;

namespace Tests.Plugins
{
    public class ServiceAdaptersTests
    {
        private sealed class Driver : IPluginDriver
        {
            public readonly Dictionary<string, string> Sessions = new Dictionary<string, string>();
            public IPluginInstance Start(PluginStartInfo info) { Sessions[info.DriverDescriptor.Path] = info.SessionId; return new Running(); }
            private sealed class Running : IPluginInstance { public Task<bool> Exited => new TaskCompletionSource<bool>().Task; }
        }

        // the host's store: "<plugin>/<key>" of each call
        private sealed class Store : IPluginKeyValueStorage
        {
            public readonly List<string> Calls = new List<string>();
            private Task<T> Call<T>(Plugin plugin, string key, T result) { Calls.Add(plugin.Descriptor.Name + "/" + key); return Task.FromResult(result); }
            public Task<bool> Delete(Plugin plugin, string key) => Call(plugin, key, true);
            public Task<bool> Exists(Plugin plugin, string key) => Call(plugin, key, true);
            public Task<ReadOnlyMemory<byte>?> Get(Plugin plugin, string key) => Call(plugin, key, (ReadOnlyMemory<byte>?)null);
            public Task Set(Plugin plugin, string key, ReadOnlyMemory<byte> value) => Call(plugin, key, 0);
        }

        private readonly Driver driver = new Driver();
        private readonly StateManager states;

        // two plugins whose processes were started (each has its session)
        public ServiceAdaptersTests()
        {
            states = new StateManager(new PluginStarter(driver, new Config(5050)));
            foreach (string name in new[] { "a", "b" })
            {
                var descriptor = new PluginDescriptor(name, new ExecutableDriverDescriptor(name + ".exe"));
                states.New(descriptor);
                _ = states.Start(descriptor, CancellationToken.None);
            }
        }

        // a plugin's storage call reaches the host's store under the plugin of its session, so
        // the plugins' keys stay apart
        [Fact]
        public async Task StorageCallsGoToThePluginOfTheSession()
        {
            var store = new Store();
            var adapter = new KeyValueStorageAdapter(store, states);

            await adapter.Set(driver.Sessions["a.exe"], "k", new byte[] { 1 });
            await adapter.Get(driver.Sessions["b.exe"], "k");
            await adapter.Exists(driver.Sessions["a.exe"], "x");
            await adapter.Delete(driver.Sessions["b.exe"], "y");

            Assert.Equal(new[] { "a/k", "b/k", "a/x", "b/y" }, store.Calls);
        }

        // the check throws at the call, before any task is made
        private static void Refused(Action call) => Assert.IsType<ArgumentException>(Record.Exception(call));

        // no session, no key, or (for a project export) no objects: refused before the host is asked
        [Fact]
        public void EmptySessionKeyOrObjectListIsRefused()
        {
            var store = new Store();
            var storage = new KeyValueStorageAdapter(store, states);
            var project = new ProjectServiceAdapter(null, states);
            string a = driver.Sessions["a.exe"];

            Refused(() => { storage.Get("", "k"); });
            Refused(() => { storage.Set(a, "", new byte[0]); });
            Refused(() => { project.GetObjects(a, new List<ModelObject>(), null); });
            Refused(() => { project.ListObjects(null); });
            Assert.Empty(store.Calls);
        }
    }
}
