/*
 * Prices one fillet weld. The unit cost comes from the fillet weld rate table by weld size and the
 * weight from the fillet weight formula. GetResults returns both with their product and the weld
 * size expressed two ways. A zero weight is logged as a geometry error and returned unchanged.
 */
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Welds
{
    public class FilletWeldCostEstimator : IItemCostEstimator
    {
        private IWeld weld;
        IUnitCostService unitCostService;
        IElementWeightService elementWeightService;
        private ICostEstimationLogger costEstimationLogger;

        public FilletWeldCostEstimator(IWeld weld, IUnitCostService unitCostService, IElementWeightService elementWeightService, ICostEstimationLogger costEstimationLogger)
        {
            this.weld = weld;
            this.unitCostService = unitCostService;
            this.elementWeightService = elementWeightService;
            this.costEstimationLogger = costEstimationLogger;
        }

        public ICostEstimationItemBase GetResults()
        {
            return new CostEstimationItemWeld()
            {
                UniqueId = weld.UniqueId,
                WeldType = weld.WeldType,
                ThroatThickness = weld.Size,
                LegSize = weld.Size * Math.Sqrt(2),
                UnitCost = GetUnitCost(),
                TotalWeight = GetWeight(),
                Cost = GetUnitCost() * GetWeight()
            };
        }


        public double GetUnitCost()
        {
            return unitCostService.GetFilletWeldUnitCost(weld);
        }

        public double GetWeight()
        {
            // A weld with no length from either Line1 or its related plate edge yields 0 here and
            // is logged.
            var weight = elementWeightService.CalculateFilletWeldWeight(weld);
            if (weight == 0)
            {
                costEstimationLogger.AppendError(weld.UniqueId, weld.Name, CostEstimationPart.Weld, CostEstimationErrorType.Geometry);
            }
            return weight;
        }
    }
}
