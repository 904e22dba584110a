using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Read-only wrapper over one check result row of type <typeparamref name="TData"/>; the row
	/// view models read their values through it.
	/// </summary>
	public class CheckResDataWr<TData> : IDiWrapper where TData : class
	{
		public CheckResDataWr(int id, TData data)
		{
			Id = id;
			Data = data;
		}

		public int Id { get; }

		public TData Data { get; }
	}
}
