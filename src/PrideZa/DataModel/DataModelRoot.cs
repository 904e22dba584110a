/*
 * Entry point of the data model: it owns the committed Storage and the Executor that applies
 * commits to it, hands out transactions and repositories bound to this root's transaction manager,
 * and forwards the executor's change notifications. ExecuteInTransactionAsync opens a transaction,
 * runs the caller's action inside it, then commits; if the action throws, the using block disposes
 * the transaction without committing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace PrideZa.DataModel;

public sealed class DataModelRoot : IDataModelRoot, IDisposable, ITransactionManagerSource
{
    internal Executor Executor { get; }
    internal Storage Storage { get; } = new();

    public DataModelRoot() => Executor = new Executor(Storage);

    public ITransaction BeginTransaction() => new Transaction(this, this);

    /// <summary>
    /// Created once per root, so every Repository and Transaction built from this root sees the
    /// same current transaction for a given async flow.
    /// </summary>
    ITransactionManager ITransactionManagerSource.TransactionManager { get; } = new TransactionManager();

    public event Action<IReadOnlyCollection<Guid>>? OnDataChanged
    {
        add => Executor.OnDataChanged += value;
        remove => Executor.OnDataChanged -= value;
    }

    public async Task ExecuteInTransactionAsync(Action action, CancellationToken cancellationToken = default)
    {
        using var transaction = BeginTransaction();
        action();
        await transaction.CommitAsync(cancellationToken);
    }

    public async Task ExecuteInTransactionAsync(Func<Task> action, CancellationToken cancellationToken = default)
    {
        using var transaction = BeginTransaction();
        await action();
        await transaction.CommitAsync(cancellationToken);
    }

    public IRepository GetRepository() => new Repository(this, this);
    public void Dispose() => Executor.Dispose();
}
