using System.Collections.Generic;
using AnalysisModel;

namespace PrideZa.Structure.Results
{
	/// <summary>
	/// The finite element results of the member design model: the solved analysis models, the
	/// folders and files of their results, and the result names of the load cases by analysis.
	/// </summary>
	public class FemResults
	{
		/// <summary>The model of the first and second order and buckling analyses.</summary>
		public IAnalysisModel AnalysisModel { get; set; }

		public IAnalysisModel SecondaryAnalysisModel { get; set; }

		public IAnalysisModel ImperfectionAnalysisModel { get; set; }

		public IAnalysisModel LinearAnalysisModel { get; set; }

		public IAnalysisModel NonlinearAnalysisModel { get; set; }

		public IAnalysisModel ModalAnalysisModel { get; set; }

		public string ResultsFolder { get; set; }

		public string ImperfectionResultsFolder { get; set; }

		public string NonlinearResultsFolder { get; set; }

		/// <summary>Result files by load case id of the linear, MNA and GMNIA solves.</summary>
		public IDictionary<int, string> SolverFiles { get; set; }

		public IDictionary<int, string> MnaSolverFiles { get; set; }

		public IDictionary<int, string> GmniaSolverFiles { get; set; }

		/// <summary>Result files by load case id of the model and of its elimination analysis.</summary>
		public IDictionary<int, string> LoadCaseResultFiles { get; set; }

		public IDictionary<int, string> EliminationResultFiles { get; set; }

		/// <summary>Result names by load case id, one set an analysis.</summary>
		public IDictionary<int, string> LinearLoadCases { get; set; }

		public IDictionary<int, string> FirstOrderLoadCases { get; set; }

		public IDictionary<int, string> SecondOrderLoadCases { get; set; }

		public IDictionary<int, string> EigenBucklingLoadCases { get; set; }

		public IDictionary<int, string> CombinedBucklingsLoadCases { get; set; }

		public IDictionary<int, string> ModalDataLoadCases { get; set; }
	}
}
