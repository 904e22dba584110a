using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.CheckbotPlugin.Models;
using PrideZa.PluginSystem;
using PrideZa.PluginSystem.Drivers;
using PrideZa.PluginSystem.In.ServerServices;
using PrideZa.PluginSystem.In.ServerServices.Models;
using PrideZa.PluginSystem.Managers;
using PrideZa.PluginSystem.PluginList.Descriptors;
using PrideZa.PluginSystem.PluginServices;
using PrideZa.PluginSystem.Tools;
using PrideZa.PluginSystem.UseCases;
using Xunit;
using Plugin = PrideZa.PluginSystem.Common.Plugin;

namespace Tests.Plugins
{
    public class PluginActionsTests
    {
        // plugin processes that keep running
        private sealed class Driver : IPluginDriver
        {
            public readonly Dictionary<string, string> Sessions = new Dictionary<string, string>();
            public IPluginInstance Start(PluginStartInfo info) { Sessions[info.DriverDescriptor.Path] = info.SessionId; return new Running(); }
            private sealed class Running : IPluginInstance { public Task<bool> Exited => new TaskCompletionSource<bool>().Task; }
        }

        // what reaches the plugins, in order: "<plugin>:<activity or event type>"
        private sealed class Log : IPluginActivityObserver, IServerEventObserver
        {
            public readonly List<string> Seen;
            public readonly List<Event> Events = new List<Event>();
            private readonly string name;
            public Log(List<string> seen, string name = null) { Seen = seen; this.name = name; }
            public Task OnNext(Plugin plugin, PluginActivity activity) { lock (Seen) Seen.Add(plugin.Descriptor.Name + ":" + activity.GetType().Name); return Task.CompletedTask; }
            public Task OnNext(Event evt) { lock (Seen) { Seen.Add(name + ":" + evt.GetType().Name); Events.Add(evt); } return Task.CompletedTask; }
        }

        private sealed class UnknownAction : PluginBroadcastAction { }

        private readonly Driver driver = new Driver();
        private readonly StateManager states;
        private readonly EventManager events;
        private readonly List<string> seen = new List<string>();
        private readonly PluginActions actions;

        // joined as the plugin system's container joins them: one state, event and activity manager
        public PluginActionsTests()
        {
            states = new StateManager(new PluginStarter(driver, new Config(5050)));
            events = new EventManager(states);
            var activities = new ActivityManager(states);
            activities.Subscribe(new Log(seen));
            actions = new PluginActions(states, events, activities);
        }

        private static PluginDescriptor Descriptor(string name) => new PluginDescriptor(name, new ExecutableDriverDescriptor(name + ".exe"));

        // the plugin's side of a start: it says hello, subscribes to its events and is ready
        private Log Handshake(string name)
        {
            string session = driver.Sessions[name + ".exe"];
            states.PluginHello(session, new PluginHello(name, "", "", "1.0", "2"));
            var log = new Log(seen, name);
            events.Subscribe(session, log);
            states.PluginReady(session);
            return log;
        }

        private async Task<Log> Running(PluginDescriptor descriptor)
        {
            states.New(descriptor);
            Task<Plugin> start = states.Start(descriptor, CancellationToken.None);
            Log log = Handshake(descriptor.Name);
            await start;
            return log;
        }

        // opening a check application: the procedure-begin activity, then the procedure-begin
        // event, then the open event carrying the model object
        [Fact]
        public async Task OpenCheckApplicationBeginsAProcedureFirst()
        {
            var a = Descriptor("a");
            Log log = await Running(a);
            var member = new ModelObject(default, 7);

            await actions.Send(a, new ActionOpenCheckApplication(member));

            Assert.Equal(new[] { "a:ProcedureBeginActivity", "a:EventProcedureBegin", "a:EventOpenCheckApplication" }, seen);
            Assert.Same(member, ((EventOpenCheckApplication)log.Events[1]).ModelObject);
        }

        // a broadcast goes to running plugins only (a stopped one has no observer: sending to it
        // would throw); a send to a stopped plugin starts it and waits for its handshake; a custom
        // button goes alone, with its name; an action the mapper does not know throws
        [Fact]
        public async Task BroadcastSkipsStoppedPluginsAndSendStartsThem()
        {
            var a = Descriptor("a");
            var b = Descriptor("b");
            await Running(a);
            states.New(b);

            await actions.Broadcast(new ActionPluginStop());
            Assert.Equal(new[] { "a:EventPluginStop" }, seen);

            Task send = actions.Send(b, new ActionCustomButtonClicked("Export"));
            Assert.False(send.IsCompleted);
            Log logB = Handshake("b");
            await send;
            Assert.Equal(new[] { "a:EventPluginStop", "b:EventCustomButtonClicked" }, seen);
            Assert.Equal("Export", ((EventCustomButtonClicked)logB.Events[0]).ButtonName);

            await Assert.ThrowsAsync<NotSupportedException>(() => actions.Send(a, new UnknownAction()));
        }
    }
}
