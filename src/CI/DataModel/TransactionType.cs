namespace CI.DataModel
{
	/// <summary>What a transaction on a container storage allows.</summary>
	public enum TransactionType
	{
		/// <summary>Items may be created and deleted within the transaction.</summary>
		eCreateDeleteAllowed,
	}
}
