namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one SummaryCheckResData row.
	/// </summary>
	public class SummaryCheckResDataWr : CheckResDataWr<SummaryCheckResData>
	{
		public SummaryCheckResDataWr(int id, SummaryCheckResData data) : base(id, data)
		{
		}

		public string UnityCheckMessage => Data.TxtMessage;

		public SummaryCheckResData.Context CheckContext => Data.CheckContext;
	}
}
