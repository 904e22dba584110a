/*
 * Tracks plugin processes through start-up and exit, and passes on activity and event notices.
 * StateManager keeps the current PluginProcess for each descriptor, plus a handshake state that
 * moves from Stopped to WaitingForHello, then WaitingForReady, then Running, and back to Stopped
 * when the process exits. Start launches the process and then waits until PluginHello and
 * PluginReady, called in that order with the session id, release it. EventManager resolves a
 * session id to its plugin through StateManager, and ActivityManager sends each notice to every
 * subscribed observer.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.CheckbotPlugin.Common;
using PrideZa.CheckbotPlugin.Models;
using PrideZa.PluginSystem.Common;
using PrideZa.PluginSystem.In.ServerServices;
using PrideZa.PluginSystem.In.ServerServices.Models;
using PrideZa.PluginSystem.PluginList.Descriptors;
using PrideZa.PluginSystem.PluginServices;
using PrideZa.PluginSystem.Tools;

namespace PrideZa.PluginSystem.Managers;
using Plugin = PrideZa.PluginSystem.Common.Plugin;

internal partial class ActivityManager
{
    /// <summary>
    /// A concurrent bag lets subscriptions be added while Notify is enumerating it.
    /// </summary>
    private readonly ConcurrentBag<IPluginActivityObserver> _observers = new();

    public void Subscribe(IPluginActivityObserver observer)
    {
        _observers.Add(observer);
    }

    public Task Notify(Plugin plugin, PluginActivity pluginActivity)
    {
        // Calls OnNext on each observer and returns one task that finishes when all of them do;
        // with no observers it is already complete, and a failing observer faults the combined
        // task.
        return Task.WhenAll(_observers.Select(o => o.OnNext(plugin, pluginActivity)));
    }
}

internal partial class EventManager
{
    private readonly StateManager _stateManager;
    /// <summary>
    /// One observer per plugin: subscribing again for the same plugin replaces the earlier
    /// observer.
    /// </summary>
    private readonly ConcurrentDictionary<PluginDescriptor, IServerEventObserver> _observers = new();

    public EventManager(StateManager stateManager)
    {
        _stateManager = stateManager;
    }

    public void Subscribe(string sessionId, IServerEventObserver eventObserver)
    {
        // Maps the caller's session to its plugin, so observers are keyed by descriptor rather
        // than by the session id that each start assigns.
        Plugin plugin = _stateManager.GetBySessionId(sessionId);
        _observers[plugin.Descriptor] = eventObserver;
    }

    internal Task Notify(Plugin plugin, Event evt)
    {
        // The indexer throws KeyNotFoundException when no observer has subscribed for this plugin.
        return _observers[plugin.Descriptor].OnNext(evt);
    }
}

internal class StateManager
{
    #region BootstrapInfo

    /// <summary>
    /// Links one start call to the ready notice for its session; the wait ends through Complete
    /// or when the token is cancelled.
    /// </summary>
    private sealed class BootstrapInfo
    {
        private readonly TaskCompletionSource<object?> _taskCompletionSource = new();

        public CancellationToken CancellationToken { get; }
        public Task Task => _taskCompletionSource.Task;

        public BootstrapInfo(CancellationToken cancellationToken)
        {
            CancellationToken = cancellationToken;
            // If the token is already cancelled, Register runs the callback at once, so the wait
            // is cancelled from the start; TrySet lets cancellation race with Complete without
            // throwing.
            cancellationToken.Register(() => _taskCompletionSource.TrySetCanceled());
        }

        public void Complete()
        {
            _taskCompletionSource.TrySetResult(null);
        }
    }

    #endregion

    #region Shutdown Info

    /// <summary>
    /// Carries a session's exit result to whoever stored it in the shutdown store; WatchInstance
    /// completes it when the process ends.
    /// </summary>
    private sealed class ShutdownInfo
    {
        private readonly TaskCompletionSource<bool> _taskCompletionSource = new();

        public Task<bool> Task => _taskCompletionSource.Task;

        public void Complete(bool exitedWithoutError)
        {
            // SetResult throws if it is called a second time, so each instance can be completed
            // only once.
            _taskCompletionSource.SetResult(exitedWithoutError);
        }
    }

    #endregion

    #region PluginState

    /// <summary>
    /// Handshake progress, kept apart from the Plugin's public PluginStatus; the steps use
    /// TryUpdate so each one happens only from its expected previous state.
    /// </summary>
    private enum State
    {
        Stopped = 0,
        WaitingForHello = 1,
        WaitingForReady = 2,
        Running = 3,
        Stopping = 4
    }

    #endregion

    /// <summary>
    /// Current process record per descriptor; each change stores a whole new record under the same
    /// key.
    /// </summary>
    private readonly ConcurrentDictionary<PluginDescriptor, PluginProcess> _pluginProcesses = new();  
    private readonly PluginStarter _pluginStarter;
    private readonly ConcurrentDictionary<PluginDescriptor, State> _pluginStatus = new();
    /// <summary>
    /// Keyed by session id: StartMaybe adds the entry and PluginReady looks it up to end the wait.
    /// </summary>
    private readonly SingleUseStore<string, BootstrapInfo> _bootstrapStore = new();
    private readonly SingleUseStore<string, ShutdownInfo> _shutdownStore = new();

    public StateManager(PluginStarter pluginStarter)
    {
        _pluginStarter = pluginStarter;
    }

    /// <summary>
    /// Registers a descriptor as Stopped; registering the same descriptor twice throws
    /// ArgumentException.
    /// </summary>
    public void New(PluginDescriptor pluginDescriptor)
    {
        var pluginProcess = new PluginProcess(new Plugin(pluginDescriptor));
        if (!(_pluginProcesses.TryAdd(pluginDescriptor, pluginProcess)) ||
            !_pluginStatus.TryAdd(pluginDescriptor, State.Stopped))
        {
            throw new ArgumentException();
        }
    }

    /// <summary>
    /// Throws ArgumentException when the plugin is not in the Stopped state, for example when it is
    /// already running or still starting.
    /// </summary>
    public async Task<Plugin> Start(PluginDescriptor pluginDescriptor, CancellationToken cancellationToken)
    {
        return (await StartMaybe(pluginDescriptor, cancellationToken)).GetOrThrow(new ArgumentException("Plugin cannot be started."));
    }

    private async Task<Maybe<Plugin>> StartMaybe(PluginDescriptor pluginDescriptor, CancellationToken cancellationToken)
    {
        if (!_pluginProcesses.TryGetValue(pluginDescriptor, out PluginProcess? pluginProcess))
        {
            throw new ArgumentException();
        }

        // Atomic claim: of two concurrent starts for one plugin, only the one that finds Stopped
        // goes on, and the other gets Empty.
        if (!_pluginStatus.TryUpdate(pluginDescriptor, State.WaitingForHello, State.Stopped))
        {
            return Maybe<Plugin>.Empty();
        }

        SetStatus(ref pluginProcess, PluginStatus.Starting);
        
        try
        {
            pluginProcess = _pluginStarter.Start(pluginProcess);

            // The watcher runs from this point on, so an exit during the handshake or later
            // returns the plugin to Stopped.
            _ = Task.Run(() => WatchInstance(pluginProcess));
            
            // Stores the process with its session id before the plugin can send hello, because
            // PluginHello and PluginReady find the process by scanning for that id.
            Update(pluginProcess);

            var bootstrapInfo = new BootstrapInfo(cancellationToken);

            // Registered under the new session id so PluginReady can complete this wait.
            _bootstrapStore.Add(pluginProcess.SessionId, bootstrapInfo);
            
            // Ends when PluginReady arrives, when the token is cancelled, or when the plugin exits
            // before it is ready.
            if (await Task.WhenAny(bootstrapInfo.Task, pluginProcess.Instance.Exited) != bootstrapInfo.Task)
            {
                throw new InvalidOperationException("Plugin exited before it was ready.");
            }

            // A cancelled token completes bootstrapInfo.Task as cancelled, which passes the check
            // above; this line turns that case into OperationCanceledException.
            cancellationToken.ThrowIfCancellationRequested();

            // hello and ready stored newer copies (the plug-in's info): carry on from the stored one
            pluginProcess = Get(pluginProcess.SessionId);
            SetStatus(ref pluginProcess, PluginStatus.Started);
            
            return pluginProcess.Plugin.ToMaybe();
        }
        catch
        {
            // Any failure, including cancellation or an early exit, sets the public status to
            // Stopped before the exception is rethrown.
            SetStatus(ref pluginProcess, PluginStatus.Stopped);
            throw;
        }
    }

    public async Task<Plugin> EnsureRunning(PluginDescriptor pluginDescriptor, CancellationToken cancellationToken)
    {
        // Unlike Start, a plugin that is not Stopped is not an error here: its stored Plugin is
        // returned whatever its status.
        return (await StartMaybe(pluginDescriptor, cancellationToken)).GetOrElse(() => GetByDescriptor(pluginDescriptor));
    }

    public Task Stop(PluginDescriptor pluginDescriptor, CancellationToken cancellationToken)
    {
        if (!_pluginProcesses.TryGetValue(pluginDescriptor, out PluginProcess? pluginProcess))
        {
            throw new ArgumentException();
        }

        if (pluginProcess.Plugin.Status != PluginStatus.Started)
        {
            throw new ArgumentException();
        }

        return Task.CompletedTask;
    }

    public IReadOnlyList<Plugin> GetPlugins()
    {
        // A snapshot list of all registered plugins, in whatever order the dictionary enumerates
        // them.
        return _pluginProcesses.Select(x => x.Value.Plugin).ToList();
    }

    public IReadOnlyList<Plugin> GetRunningPlugins()
    {
        return _pluginProcesses.Select(x => x.Value.Plugin)
            .Where(x => x.Status == PluginStatus.Started)
            .ToList();
    }

    public Plugin GetByDescriptor(PluginDescriptor pluginDescriptor)
    {
        return _pluginProcesses[pluginDescriptor].Plugin;
    }

    public Plugin GetBySessionId(string sessionId)
    {
        return _pluginProcesses.Select(x => x.Value)
            .FirstOrDefault(x => x.SessionId == sessionId)
            .Plugin;
    }

    /// <summary>
    /// Valid only while the plugin is waiting for hello, so a second hello or one sent after ready
    /// throws InvalidOperationException. Display name, description, author and version are copied
    /// into the stored Plugin, and ApiVersion is not kept.
    /// </summary>
    public void PluginHello(string sessionId, PluginHello pluginHello)
    {
        PluginProcess? pluginProcess = Get(sessionId);

        if (!_pluginStatus.TryUpdate(pluginProcess.Plugin.Descriptor, State.WaitingForReady, State.WaitingForHello))
        {
            throw new InvalidOperationException();
        }
        
        PluginInfo pluginInfo = new PluginInfo(
            pluginHello.DisplayName,
            pluginHello.Description,
            pluginHello.Author,
            pluginHello.Version);

        Update(pluginProcess.WithPlugin(pluginProcess.Plugin.WithInfo(pluginInfo)));
    }

    public void PluginReady(string sessionId)
    {
        PluginProcess? pluginProcess = Get(sessionId);

        // Ready must follow hello, because only WaitingForReady can move to Running.
        if (!_pluginStatus.TryUpdate(pluginProcess.Plugin.Descriptor, State.Running, State.WaitingForReady))
        {
            throw new InvalidOperationException();
        }
        
        // The public status becomes Started before the waiting StartMaybe is released, so it
        // already reads Started when it reloads the process.
        Update(pluginProcess.WithPlugin(pluginProcess.Plugin.WithStatus(PluginStatus.Started)));

        if (!_bootstrapStore.TryGet(sessionId, out BootstrapInfo? bootstrapInfo))
        {
            throw new InvalidOperationException();
        }
        
        // Releases the await in StartMaybe.
        bootstrapInfo.Complete();
    }

    private async Task WatchInstance(PluginProcess pluginProcess)
    {
        // True when the process exited without error; the value is only handed on to a stored
        // ShutdownInfo.
        bool exitedWithoutError = await pluginProcess.Instance.Exited;

        // A plain assignment rather than compare-and-set, so an exit resets the handshake from any
        // state.
        _pluginStatus[pluginProcess.Plugin.Descriptor] = State.Stopped;

        Update(pluginProcess.WithPlugin(pluginProcess.Plugin.WithStatus(PluginStatus.Stopped)));

        // When nothing waits on this session's shutdown, there is nothing more to do.
        if (!_shutdownStore.TryGet(pluginProcess.SessionId, out ShutdownInfo? shutdownInfo))
        {
            return;
        }

        shutdownInfo.Complete(exitedWithoutError);
    }

    /// <summary>
    /// Takes the process by ref so the caller continues with the updated value returned by
    /// WithPlugin.
    /// </summary>
    private void SetStatus(ref PluginProcess pluginProcess, PluginStatus status)
    {
        pluginProcess = pluginProcess.WithPlugin(pluginProcess.Plugin.WithStatus(status));

        Update(pluginProcess);
    }

    /// <summary>
    /// Keyed by descriptor, so the latest write wins.
    /// </summary>
    private void Update(PluginProcess pluginProcess) => _pluginProcesses[pluginProcess.Plugin.Descriptor] = pluginProcess;

    /// <summary>
    /// Linear scan by session id; returns null when no process has that id.
    /// </summary>
    private PluginProcess Get(string sessionId) =>
        _pluginProcesses.FirstOrDefault(x => x.Value.SessionId == sessionId).Value;
}
