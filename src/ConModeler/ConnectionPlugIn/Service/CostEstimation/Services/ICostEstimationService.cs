/*
 * Estimates the cost of a connection model into CostEstimationResults. CostSettings exposes the
 * cost settings, and Reset takes new ones from the application settings.
 */
using CI.ApplicationSettings.Cost;
using CI.ProjectData;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.Services
{
	/// <summary>
	/// Cost estimation interface
	/// </summary>
	public interface ICostEstimationService
	{
		CostEstimationResults EstimateCost(IConnectionModel connectionModel);

		void Reset(IAppSettings appSettings);

		ICostSettings CostSettings { get; }
	}
}
