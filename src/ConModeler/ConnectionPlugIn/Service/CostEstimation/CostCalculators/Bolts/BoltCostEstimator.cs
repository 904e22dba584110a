/*
 * Prices a single bolt from the caller's services and grip length. The unit cost comes from the
 * unit cost service and the weight from the weight service. The item cost is their product. A zero
 * weight is reported to the shared logger as a geometry error under the bolt's id.
 */
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Bolts
{
	public class BoltCostEstimator : IItemCostEstimator
	{
		private IConnector bolt;
		private double gripLength;
		private IUnitCostService unitCostService;
		private IElementWeightService elementWeightService;
		private ICostEstimationLogger costEstimationLogger;

		public BoltCostEstimator(IConnector bolt, double gripLength, IUnitCostService unitCostService, IElementWeightService elementWeightService,
			ICostEstimationLogger costEstimationLogger)
		{
			this.bolt = bolt;
			this.gripLength = gripLength;
			this.unitCostService = unitCostService; 
			this.elementWeightService = elementWeightService;
			this.costEstimationLogger = costEstimationLogger;
		}

		public ICostEstimationItemBase GetResults()
		{
			// Cost recomputes both values, so the weight service runs twice; the logger keeps only
			// one Geometry entry per bolt id. Example: a unit cost of 2.5 and a weight of 4 give a
			// Cost of 10.
			return new CostEstimationItemBolt
			{
				UniqueId = bolt.UniqueId,
				Name = bolt.Properties.BoltAssemblyName,
				UnitCost = GetUnitCost(),
				TotalWeight = GetWeight(),
				Cost = GetUnitCost() * GetWeight()
			};
		}

		public double GetUnitCost()
		{
			return unitCostService.GetConnectorUnitCost(bolt); 
		}
			
		public double GetWeight()
		{
			var cost = elementWeightService.CalculateConnectorWeight(bolt, gripLength);
			// A zero weight is still returned and yields a zero cost, but the bolt is flagged so
			// the error log explains the gap.
			if (cost == 0)
				costEstimationLogger.AppendError(bolt.UniqueId, bolt.Name, CostEstimationPart.Bolt, CostEstimationErrorType.Geometry);
			return cost;
		}
	}
}
