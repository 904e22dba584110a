using AnalysisModel;
using GALVENO.StructModel;

namespace GALVENO.Results
{
	/// <summary>
	/// Reads the results chosen by ResultSettings from the solver's files into a results storage.
	/// </summary>
	public interface IGeneralResultsReader
	{
		IResultsSettings ResultSettings { get; set; }

		void ReadResults(IResultsStorage resultsStorage, IStructuralModel structuralModel, IAnalysisModel analysisModel, IResultsLocation resultsLocation);

		void OnClose();
	}
}
