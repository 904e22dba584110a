namespace CI.DataModel
{
	/// <summary>
	/// The containers of a model, one a type of item.
	/// </summary>
	public interface IContainerStorage
	{
		/// <summary>The container of the items of type T.</summary>
		IContainer<T> GetContainer<T>();

		/// <summary>The container of the items of type T, when the storage holds one.</summary>
		bool TryGetContainer<T>(out IContainer<T> container);

		/// <summary>Starts a transaction of changes to the containers.</summary>
		void BeginTransaction(TransactionType type);

		/// <summary>Ends the transaction started by BeginTransaction.</summary>
		void EndTransaction();
	}
}
