/*
 * Builds the bolt cost list for a connection model. Grip lengths are computed once from the
 * model's connector grids, keyed by connector id. Each connector that has a grip length is then
 * priced by a BoltCostEstimator that shares the caller's services and logger. UpdateTotalCost adds
 * the sum of those bolt costs to the running total, so it has to follow EstimateCost.
 */
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Bolts
{
	public class BoltCostEstimatorsWrapper : ICostEstimator
	{
		private IConnectionModel connectionModel;

		public BoltCostEstimatorsWrapper(IConnectionModel connectionModel)
		{
			this.connectionModel = connectionModel;
		}

		public void EstimateCost(CostEstimationResults costEstimationResults, IUnitCostService unitCostService,
			IElementWeightService elementWeightService, ICostEstimationLogger costEstimationLogger)
		{
			// Replaces any earlier list, so a repeated run does not duplicate items; the hole
			// drilling estimate reads this list afterwards.
			costEstimationResults.BoltCosts = new List<CostEstimationItemBolt>();
			var connectorIdGripLength = CheckBoltHelper.GetConnectorGripLengths(CheckBoltHelper.GetAllConnectorGrids(this.connectionModel));
			foreach (var connector in connectionModel.AllConnectors.Values)
			{
				// Every null connector is logged under id 0, so they all merge into one Object
				// error entry with an empty name.
				if (connector == null)
				{
					costEstimationLogger.AppendError(0, String.Empty, CostEstimationPart.Bolt, CostEstimationErrorType.Object);
					continue;
				}
				// A connector with no grip length entry is skipped silently: it gets no cost item
				// and no log entry.
				if (connectorIdGripLength.TryGetValue(connector.UniqueId, out var gripLength))
				{
					IItemCostEstimator boltCostEstimator = new BoltCostEstimator(connector, gripLength, unitCostService, elementWeightService, costEstimationLogger);
					costEstimationResults.BoltCosts.Add((CostEstimationItemBolt) boltCostEstimator.GetResults());
				}
			}
		}

		public void UpdateTotalCost(CostEstimationResults costEstimationResults)
		{
			costEstimationResults.TotalEstimatedCost += costEstimationResults.BoltCosts.Sum(b => b.Cost);
		}
	}
}
