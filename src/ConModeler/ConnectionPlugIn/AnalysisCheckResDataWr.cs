namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one AnalysisCheckResData row.
	/// </summary>
	public class AnalysisCheckResDataWr : CheckResDataWr<AnalysisCheckResData>
	{
		public AnalysisCheckResDataWr(int id, AnalysisCheckResData data) : base(id, data)
		{
		}

		public double AppliedLoadPercentage => Data.AppliedLoadPercentage;

		public double CriticalLoadCoeff => Data.CriticalLoadCoeff;

		public string Message => Data.Message;
	}
}
