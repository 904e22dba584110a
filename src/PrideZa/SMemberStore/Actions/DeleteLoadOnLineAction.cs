namespace PrideZa.SMemberStore.Actions
{
	/// <summary>Removes the load on line of id <see cref="ID"/> from the load case.</summary>
	public class DeleteLoadOnLineAction : LoadOnLineAction
	{
		public DeleteLoadOnLineAction(int poid, int id)
			: base(poid)
		{
			ID = id;
		}

		public int ID { get; }
	}
}
