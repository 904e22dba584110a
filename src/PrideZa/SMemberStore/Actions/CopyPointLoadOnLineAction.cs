namespace PrideZa.SMemberStore.Actions
{
	/// <summary>Adds a copy of the point load on line of id <see cref="IDToCopy"/> to the load case.</summary>
	public class CopyPointLoadOnLineAction : PointLoadOnLineAction
	{
		public CopyPointLoadOnLineAction(int loadCaseId, int idToCopy)
			: base(loadCaseId)
		{
			IDToCopy = idToCopy;
		}

		public int IDToCopy { get; }
	}
}
