using ConModeler.DataProviderService;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one BoltCheckResData row.
	/// </summary>
	public class BoltCheckResDataWr : CheckResDataWr<BoltCheckResData>
	{
		public BoltCheckResDataWr(int id, BoltCheckResData data) : base(id, data)
		{
		}

		public BoltCheckResData CloneSource()
		{
			var clone = new BoltCheckResData();
			clone.CopyPropertiesFrom(Data);
			return clone;
		}
	}
}
