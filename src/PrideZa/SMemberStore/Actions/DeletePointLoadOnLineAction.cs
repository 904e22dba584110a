namespace PrideZa.SMemberStore.Actions
{
	/// <summary>Removes the point load on line of id <see cref="ID"/> from the load case.</summary>
	public class DeletePointLoadOnLineAction : PointLoadOnLineAction
	{
		public DeletePointLoadOnLineAction(int loadCaseId, int id)
			: base(loadCaseId)
		{
			ID = id;
		}

		public int ID { get; }
	}
}
