using ConModeler.ConnectionPlugIn.Service.Results;
using GALVENO.Results.Presenter;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Factories
{
	/// <summary>
	/// Builds the presented results of a connection (what the result pictures draw) from the
	/// analysis model, results and drawing setup the command argument carries.
	/// </summary>
	public interface IResultsDataFactory
	{
		IResultsData Create(ResultsCommandArg resultsCommandArg);
	}
}
