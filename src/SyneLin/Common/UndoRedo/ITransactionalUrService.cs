using System;

namespace SyneLin.Common.UndoRedo
{
    /// <summary>
    /// Undo/redo service that groups the changes made between BeginTransaction and
    /// CommitTransaction into one undo step.
    /// </summary>
    public interface ITransactionalUrService : IUrService
    {
        /// <summary>
        /// Opens a named undo step; null when no transaction could be opened.
        /// </summary>
        Guid? BeginTransaction(string name);

        void CommitTransaction(Guid transactionId);
    }
}
