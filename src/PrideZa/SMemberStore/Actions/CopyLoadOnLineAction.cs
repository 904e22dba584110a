namespace PrideZa.SMemberStore.Actions
{
	/// <summary>Adds a copy of the load on line of id <see cref="IDToCopy"/> to the load case.</summary>
	public class CopyLoadOnLineAction : LoadOnLineAction
	{
		public CopyLoadOnLineAction(int poid, int idToCopy)
			: base(poid)
		{
			IDToCopy = idToCopy;
		}

		public int IDToCopy { get; }
	}
}
