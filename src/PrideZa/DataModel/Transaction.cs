/*
 * A unit of work on its own Storage copy that becomes the manager's current transaction when
 * constructed. ApplyChange writes to that storage at once and records the change. CommitAsync
 * sends all recorded changes as one ChangeSet. Dispose drops them and unregisters. A nested
 * transaction copies its parent's storage; a top-level one copies the root's storage and commits
 * through the root's executor.
 */
using PrideZa.DataModel.Changes;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.DataModel;

internal sealed class Transaction : ITransaction, IExecutorTarget
{
    private readonly ITransactionManagerSource _transactionManagerSource;
    private readonly Executor _executor;
    private readonly List<IChange> _changes = [];

    internal Storage Storage { get; }

    public Transaction(DataModelRoot dataModelRoot, ITransactionManagerSource transactionManagerSource)
    {
        _transactionManagerSource = transactionManagerSource;
        var parent = _transactionManagerSource.TransactionManager.Current;
        if (parent is not null)
        {
            Storage = new Storage(parent.Storage);
            // The parent is the executor target, so committing applies these changes to the
            // parent's storage and records them in the parent's change list.
            _executor = new Executor(parent);
        }
        else
        {
            Storage = new Storage(dataModelRoot.Storage);
            _executor = dataModelRoot.Executor;
        }

        _transactionManagerSource.TransactionManager.Push(this);
    }

    public async Task CommitAsync(CancellationToken cancellationToken = default)
    {
        var task = _executor.ProcessChange(new ChangeSet(_changes), cancellationToken);
        _changes.Clear();
        await task;
    }
    
    public IEnumerable<Guid> ApplyChange(IChange change)
    {
        var result = Storage.ApplyChange(change);
        _changes.Add(change);
        return result;
    }

    public void Dispose()
    {
        _changes.Clear(); 
        _transactionManagerSource.TransactionManager.TryPop(this);
    }
}
