using System;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.PluginSystem;
using PrideZa.PluginSystem.Common;
using PrideZa.PluginSystem.Drivers;
using PrideZa.PluginSystem.In.ServerServices.Models;
using PrideZa.PluginSystem.Managers;
using PrideZa.PluginSystem.PluginList.Descriptors;
using PrideZa.PluginSystem.Tools;
using Xunit;

namespace Tests.Plugins
{
    public class StateManagerTests
    {
        // the plugin process: it runs until the test ends it
        private sealed class Instance : IPluginInstance
        {
            public readonly TaskCompletionSource<bool> Exit = new TaskCompletionSource<bool>();
            public Task<bool> Exited => Exit.Task;
        }

        private sealed class Driver : IPluginDriver
        {
            public readonly Instance Instance = new Instance();
            public PluginStartInfo Started;
            public IPluginInstance Start(PluginStartInfo pluginStartInfo) { Started = pluginStartInfo; return Instance; }
        }

        // a start waits for the plugin's hello, then its ready, in that order only; one start at a
        // time; the plugin's exit stops it
        [Fact]
        public async Task StartWaitsForHelloThenReadyAndAnExitStopsThePlugin()
        {
            var driver = new Driver();
            var states = new StateManager(new PluginStarter(driver, new Config(5050)));
            var descriptor = new PluginDescriptor("checker", new ExecutableDriverDescriptor("checker.exe"));
            states.New(descriptor);
            Assert.Throws<ArgumentException>(() => states.New(descriptor));

            Task<Plugin> start = states.Start(descriptor, CancellationToken.None);
            Assert.False(start.IsCompleted);
            Assert.Equal(PluginStatus.Starting, states.GetByDescriptor(descriptor).Status);
            string session = driver.Started.SessionId;
            Assert.Equal(5050, driver.Started.Port);
            Assert.Equal("checker.exe", driver.Started.DriverDescriptor.Path);

            // ready before hello, and a second start while starting, are refused
            Assert.Throws<InvalidOperationException>(() => states.PluginReady(session));
            await Assert.ThrowsAsync<ArgumentException>(() => states.Start(descriptor, CancellationToken.None));

            states.PluginHello(session, new PluginHello("Checker", "checks", "me", "1.0", "2"));
            Assert.Throws<InvalidOperationException>(() => states.PluginHello(session, new PluginHello("Checker", "checks", "me", "1.0", "2")));
            states.PluginReady(session);

            Plugin plugin = await start;
            Assert.Equal(PluginStatus.Started, plugin.Status);
            Assert.Same(plugin, Assert.Single(states.GetRunningPlugins()));
            Assert.Same(plugin, states.GetBySessionId(session));
            string nameWhileRunning = plugin.Info?.DisplayName;

            driver.Instance.Exit.SetResult(true);
            for (int i = 0; i < 100 && states.GetByDescriptor(descriptor).Status != PluginStatus.Stopped; i++)
                await Task.Delay(50);
            Assert.Equal(PluginStatus.Stopped, states.GetByDescriptor(descriptor).Status);
            Assert.Empty(states.GetRunningPlugins());

            // the running plugin keeps what it said in its hello
            Assert.Equal("Checker", nameWhileRunning);
        }

        // a start ends, not waits on, when the plugin exits before it is ready or the caller cancels
        [Fact]
        public async Task StartEndsWhenThePluginExitsOrTheCallerCancelsBeforeReady()
        {
            var driver = new Driver();
            var states = new StateManager(new PluginStarter(driver, new Config(5050)));
            var descriptor = new PluginDescriptor("checker", new ExecutableDriverDescriptor("checker.exe"));
            states.New(descriptor);

            Task<Plugin> start = states.Start(descriptor, CancellationToken.None);
            states.PluginHello(driver.Started.SessionId, new PluginHello("Checker", "checks", "me", "1.0", "2"));
            driver.Instance.Exit.SetResult(false);
            await Task.WhenAny(start, Task.Delay(5000));
            Assert.True(start.IsFaulted);
            Assert.Equal(PluginStatus.Stopped, states.GetByDescriptor(descriptor).Status);

            var otherStates = new StateManager(new PluginStarter(new Driver(), new Config(5050)));
            otherStates.New(descriptor);
            var cancellation = new CancellationTokenSource();
            Task<Plugin> cancelledStart = otherStates.Start(descriptor, cancellation.Token);
            cancellation.Cancel();
            await Task.WhenAny(cancelledStart, Task.Delay(5000));
            Assert.True(cancelledStart.IsCanceled);
        }
    }
}
