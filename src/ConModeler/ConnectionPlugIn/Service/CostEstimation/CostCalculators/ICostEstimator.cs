/*
 * Internal contract for estimators that write into a shared CostEstimationResults object:
 * EstimateCost fills it using the unit-cost, weight and logger services passed in on each call,
 * and UpdateTotalCost takes the same results type to update its total.
 */
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators
{
	internal interface ICostEstimator
	{
		void EstimateCost(
			CostEstimationResults costEstimationResults,
			IUnitCostService unitCostService,
			IElementWeightService elementWeightService,
			ICostEstimationLogger costEstimationLogger);

		void UpdateTotalCost(CostEstimationResults costEstimationResults);
	}
}
