namespace PrideZa.DataModel
{
    /// <summary>
    /// Interface for a class that manages transactions.
    /// </summary>
    internal interface ITransactionManager
    {
        /// <summary>
        /// Gets the current transaction.
        /// </summary>
        Transaction? Current { get; }

        /// <summary>
        /// Pushes a transaction onto the stack.
        /// </summary>
        /// <param name="transaction">The transaction to push.</param>
        void Push(Transaction transaction);

        /// <summary>
        /// Tries to pop a transaction from the stack.
        /// </summary>
        /// <param name="transaction">The transaction to pop.</param>
        /// <returns>True if the transaction was popped; otherwise, false.</returns>
        bool TryPop(Transaction transaction);
    }
}
