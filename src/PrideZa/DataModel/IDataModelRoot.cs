using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.DataModel
{
    /// <summary>
    /// Represents the root of the data model, managing entities and transactions.
    /// </summary>
    public interface IDataModelRoot : IDisposable
    {
        /// <summary>
        /// Event triggered when data changes. Provides a list of modified entity IDs.
        /// </summary>
        event Action<IReadOnlyCollection<Guid>> OnDataChanged;

        /// <summary>
        /// Begins a new transaction.
        /// </summary>
        /// <returns>A transaction object.</returns>
        ITransaction BeginTransaction();

        /// <summary>
        /// Executes an action within a transaction context.
        /// If a transaction is already active, the action is executed within it.
        /// If not, a new transaction is created and committed after the action.
        /// </summary>
        /// <param name="action">The action to execute.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task ExecuteInTransactionAsync(Action action, CancellationToken cancellationToken = default);

        /// <summary>
        /// Executes an asynchronous action within a transaction context.
        /// If a transaction is already active, the action is executed within it.
        /// If not, a new transaction is created and committed after the action.
        /// </summary>
        /// <param name="action">The asynchronous action to execute.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task ExecuteInTransactionAsync(Func<Task> action, CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets a repository for accessing and managing the data.
        /// </summary>
        /// <returns>An <see cref="IRepository"/> instance.</returns>
        IRepository GetRepository();
    }
}
