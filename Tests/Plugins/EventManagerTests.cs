using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.CheckbotPlugin.Models;
using PrideZa.PluginSystem;
using PrideZa.PluginSystem.Drivers;
using PrideZa.PluginSystem.In.ServerServices;
using PrideZa.PluginSystem.Managers;
using PrideZa.PluginSystem.PluginList.Descriptors;
using PrideZa.PluginSystem.Tools;
using Xunit;

namespace Tests.Plugins
{
    public class EventManagerTests
    {
        // plugin processes that keep running
        private sealed class Driver : IPluginDriver
        {
            public readonly Dictionary<string, string> Sessions = new Dictionary<string, string>();
            public IPluginInstance Start(PluginStartInfo info) { Sessions[info.DriverDescriptor.Path] = info.SessionId; return new Running(); }
            private sealed class Running : IPluginInstance { public Task<bool> Exited => new TaskCompletionSource<bool>().Task; }
        }

        private sealed class Observer : IServerEventObserver
        {
            public readonly List<Event> Seen = new List<Event>();
            public Task OnNext(Event evt) { Seen.Add(evt); return Task.CompletedTask; }
        }

        // a plugin subscribes by its session; an event for a plugin goes to its own observer only,
        // a later subscription of the same plugin replaces the earlier one, and an event for a
        // plugin that never subscribed fails
        [Fact]
        public async Task EventsGoToTheLatestObserverOfTheirPlugin()
        {
            var driver = new Driver();
            var states = new StateManager(new PluginStarter(driver, new Config(5050)));
            var a = new PluginDescriptor("a", new ExecutableDriverDescriptor("a.exe"));
            var b = new PluginDescriptor("b", new ExecutableDriverDescriptor("b.exe"));
            var c = new PluginDescriptor("c", new ExecutableDriverDescriptor("c.exe"));
            foreach (var descriptor in new[] { a, b, c })
            {
                states.New(descriptor);
                _ = states.Start(descriptor, CancellationToken.None);
            }

            var events = new EventManager(states);
            Observer first = new Observer(), second = new Observer(), ofB = new Observer();
            events.Subscribe(driver.Sessions["a.exe"], first);
            events.Subscribe(driver.Sessions["b.exe"], ofB);
            events.Subscribe(driver.Sessions["a.exe"], second);

            var stop = new EventPluginStop();
            await events.Notify(states.GetByDescriptor(a), stop);

            Assert.Empty(first.Seen);
            Assert.Same(stop, Assert.Single(second.Seen));
            Assert.Empty(ofB.Seen);
            // the lookup fails at once, before any task is made
            Assert.IsType<KeyNotFoundException>(Record.Exception(() => { events.Notify(states.GetByDescriptor(c), stop); }));
        }
    }
}
