namespace PrideZa.BasicTypes
{
	/// <summary>
	/// Builds the transaction ids of the task table.
	/// </summary>
	public static class TaskTableHelper
	{
		/// <summary>The id "task|name" (TaskTable.TryDecodeTransaction reads it back).</summary>
		public static string TransactionID(object task, string name)
		{
			return task + "|" + name;
		}
	}
}
