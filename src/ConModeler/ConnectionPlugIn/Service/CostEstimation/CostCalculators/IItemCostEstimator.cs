/*
 * Per-item estimator contract that exposes a result item, its unit cost and its weight as doubles.
 */
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators
{
	public interface IItemCostEstimator
	{
		ICostEstimationItemBase GetResults();

		double GetUnitCost();

		double GetWeight();
	}
}
