namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// An edit of the loads on lines of one load case, the load case given by its id (<see cref="POID"/>).
	/// </summary>
	public abstract class LoadOnLineAction : LoadAction
	{
		protected LoadOnLineAction(int poid)
		{
			POID = poid;
		}

		/// <summary>Id of the load case whose loads on lines are edited.</summary>
		public int POID { get; }
	}
}
