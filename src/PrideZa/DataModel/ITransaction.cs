using System;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.DataModel
{
    /// <summary>
    /// Represents a transaction for batching changes.
    /// </summary>
    public interface ITransaction : IDisposable
    {
        /// <summary>
        /// Commits the transaction, applying all changes.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task CommitAsync(CancellationToken cancellationToken = default);
    }
}
