/*
 * Serializes writes to one IExecutorTarget and tells listeners which Ids changed. ProcessChange
 * takes a one-slot semaphore, applies the change through ProcessChangeRequest, releases the
 * semaphore, then awaits the request's task. That task completes, or faults with the apply
 * exception or OperationCanceledException, on the caller's captured scheduler. Listeners hold
 * their targets weakly, so subscribing does not keep a subscriber alive, and collected ones are
 * dropped during notification.
 */
using System.Linq;
using System.Reflection;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.DataModel;

internal sealed class Executor(IExecutorTarget storage) : IDisposable
{
    public event Action<IReadOnlyCollection<Guid>> OnDataChanged
    {
        add => _changeListeners.Add(new WeakListener(value));
        // Rebuilds the list without the matching entries, so a handler added twice is removed
        // entirely.
        remove => _changeListeners = _changeListeners.Where(x => !x.Equals(value)).ToList();
    }

    public void Cancel() => _cts.Cancel();
    public void Dispose()
    {
        _cts.Cancel();
        _cts.Dispose();
    }

    public async Task ProcessChange(IChange change, CancellationToken cancellationToken)
    {
        var changeRequest = new ChangeRequest(change, cancellationToken);
        // Cancellation while waiting here throws before anything is applied.
        await _writeLock.WaitAsync(cancellationToken);
        try
        {
            ProcessChangeRequest(changeRequest);
        }
        finally
        {
            _writeLock.Release();
        }
        // Awaited after the release, so other writers are not held while completion is posted to
        // the caller's scheduler.
        await changeRequest.Task;
    }

    public void ProcessChangeRequest(ChangeRequest changeRequest)
    {
        var changedIds = new HashSet<Guid>();
        // A token cancelled after the lock was taken still rejects the change: the request faults
        // with OperationCanceledException and nothing is applied.
        if (changeRequest.CancellationToken.IsCancellationRequested)
        {
            changeRequest.Continue(new OperationCanceledException());
        }
        else
        {
            try
            {
                var ids = _storage.ApplyChange(changeRequest.Change);
                // Completion is only queued here, so the waiting caller may resume before or after
                // the listeners below run.
                changeRequest.Continue();
                changedIds.UnionWith(ids);
            }
            catch (Exception exception)
            {
                changeRequest.Continue(exception);
            }
        }

        if (changedIds.Count > 0)
        {
            // Walks backwards so that RemoveAt does not shift entries that are still to be
            // visited. Handlers run synchronously on this thread through MethodInfo.Invoke, which
            // wraps any handler exception in TargetInvocationException.
            for (var i = _changeListeners.Count - 1; i >= 0; i--)
            {
                if (!_changeListeners[i].TryInvoke(changedIds))
                {
                    _changeListeners.RemoveAt(i);
                }
            }
        }
    }

    private readonly CancellationTokenSource _cts = new();
    private readonly IExecutorTarget _storage = storage;
    private readonly SemaphoreSlim _writeLock = new(1);
    private List<WeakListener> _changeListeners = [];

    private sealed class WeakListener
    {
        private readonly WeakReference _target;
        private readonly MethodInfo _method;
        private readonly TaskScheduler _taskScheduler;

        public WeakListener(Delegate handler)
        {
            _target = new WeakReference(handler.Target);
            _method = handler.Method;
            if (SynchronizationContext.Current is null)
            {
                _taskScheduler = TaskScheduler.Default;
            }
            else
            {
                _taskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            }
        }

        /// <summary>
        /// Calls the stored method on its target while the target is alive, and returns false once
        /// the target has been collected so the caller drops the entry.
        /// </summary>
        public bool TryInvoke(params object?[] args)
        {
            var target = _target.Target;
            var method = _method;
            if (target is null)
            {
                return false;
            }
            
            method.Invoke(target, args);

            return true;
        }

        public bool Equals(Delegate handler)
        {
            if (!_target.IsAlive)
            {
                return false;
            }

            return _target.Target == handler.Target && _method == handler.Method;
        }
    }
}

/// <summary>
/// Marker for entity classes; it is inherited by derived classes and may appear once per class.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
public sealed class OwnedAttribute : Attribute;
