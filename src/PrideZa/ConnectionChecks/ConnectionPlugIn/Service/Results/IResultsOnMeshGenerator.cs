/*
 * Builds mesh results of one ResultOnMeshType and load case from a ResultsCBFEM, with
 * cancellation.
 */
using SyneLin.OpenModel.Result;
using System.Threading;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service.Results
{
	public interface IResultsOnMeshGenerator
	{
		ResultOnMesh GetResults(IConnectionInProject conInProject, ResultsCBFEM resultsCBFEM, ResultOnMeshType resultType, int idLoadCase, CancellationToken cancellationToken);
	}
}
