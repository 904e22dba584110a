namespace PrideZa.DataModel
{
    /// <summary>
    /// Interface for a class that provides access to a transaction manager.
    /// </summary>
    internal interface ITransactionManagerSource
    {
        /// <summary>
        /// Gets the transaction manager.
        /// </summary>
        ITransactionManager TransactionManager { get; }
    }
}
