using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionChecks
{
	/// <summary>
	/// What a CBFEM analysis of one connection gives: its persistent data and model, the FE analysis and the
	/// check results.
	/// </summary>
	public class ResultsCBFEM
	{
		public IConnItemPersitence PesistentData { get; set; }

		public IConItemModel ConItemModel { get; set; }

		public IConItemFEM ConItemFEM { get; set; }

		public IConItemChecks ConItemChecks { get; set; }

		public CheckResultsData ResultsData { get; set; }
	}
}
