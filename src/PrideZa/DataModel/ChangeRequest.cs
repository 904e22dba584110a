/*
 * Wraps one IChange with its cancellation token and exposes a task that ends when Continue is
 * called. Continue completes or faults that task from a job queued on the scheduler captured at
 * construction, which is the current synchronization context if there is one and otherwise the
 * default pool.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
namespace PrideZa.DataModel;

internal sealed class ChangeRequest(IChange change, CancellationToken cancellationToken)
{
    private readonly TaskCompletionSource _tcs = new();
    private readonly TaskScheduler _taskScheduler = SynchronizationContext.Current is null 
        ? TaskScheduler.Default 
        : TaskScheduler.FromCurrentSynchronizationContext();

    public IChange Change { get; } = change;
    public CancellationToken CancellationToken { get; } = cancellationToken;
    public Task Task => _tcs.Task;

    public void Continue(Exception? exception = null)
    {
        var tcs = _tcs;
        Task.Factory.StartNew(() =>
        {
            if (exception is not null)
            {
                tcs.SetException(exception);
            }
            else
            {
                tcs.SetResult();
            }
        }, CancellationToken.None, TaskCreationOptions.None, _taskScheduler);
    }
}
