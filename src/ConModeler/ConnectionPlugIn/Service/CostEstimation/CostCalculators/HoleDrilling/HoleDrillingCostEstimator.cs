/*
 * Estimates hole drilling as a share of the bolt cost total, using a percentage from the cost
 * settings, and adds it to the overall estimate. It reads BoltCosts, so the bolt estimator's
 * EstimateCost has to run first; if the list is still null, Sum throws.
 */
using CI.ApplicationSettings.Cost;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using System.Linq;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.HoleDrilling
{
	public class HoleDrillingCostEstimator : ICostEstimator
	{
		private ICostSettings costSettings;

		public HoleDrillingCostEstimator(ICostSettings costSettings)
		{
			this.costSettings = costSettings;
		}

		public void EstimateCost(CostEstimationResults costEstimationResults, IUnitCostService unitCostService,
			IElementWeightService elementWeightService, ICostEstimationLogger costEstimationLogger)
		{
			var totalBoltCosts = costEstimationResults.BoltCosts.Sum(b => b.Cost);
			// The setting is multiplied as stored. Example: bolt costs of 200 and 150 with a
			// setting of 0.1 give 35.
			costEstimationResults.HoleDrillingCost = totalBoltCosts * costSettings.HoleDrillCostEstimationPercentage;
		}

		public void UpdateTotalCost(CostEstimationResults costEstimationResults)
		{
			// Each call adds the amount again, so calling this twice counts drilling twice.
			costEstimationResults.TotalEstimatedCost += costEstimationResults.HoleDrillingCost;
		}
	}
}
