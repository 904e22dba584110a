/*
 * Prices a single plate. Its unit cost comes from the unit cost service by material and its weight
 * from the weight service, and GetResults packs both with their product into a steel cost item. A
 * failed or zero weight calculation is logged as a geometry error but still yields a result, so
 * the item is reported with zero weight and zero cost.
 */
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Plates
{
    public class PlateCostEstimator : IItemCostEstimator
    {
        private IPlate plate;
        IUnitCostService unitCostService;
        IElementWeightService elementWeightService;
        private ICostEstimationLogger costEstimationLogger;

        public PlateCostEstimator(IPlate plate, IUnitCostService unitCostService, IElementWeightService elementWeightService, ICostEstimationLogger costEstimationLogger)
        {
            this.plate = plate;
            this.unitCostService = unitCostService;
            this.elementWeightService = elementWeightService;
            this.costEstimationLogger = costEstimationLogger;
        }

        public ICostEstimationItemBase GetResults()
        {
            // Name carries the material name, not the plate name. Cost multiplies the same two
            // values that fill UnitCost and TotalWeight, each fetched again from its method.
            return new CostEstimationItemSteel()
            {
                UniqueId = plate.UniqueId,
                Name = plate.Material.Name,
                UnitCost = GetUnitCost(),
                TotalWeight = GetWeight(),
                Cost = GetUnitCost() * GetWeight()
            };
        }

        public double GetUnitCost()
        {
            return unitCostService.GetSteelUnitCost(plate);
        }
        public double GetWeight()
        {
            // The service presets the out weight to 0, so a failed calculation and a zero area
            // both land in this error branch, and 0 is returned either way.
            if (!elementWeightService.CalculateSteelPlateWeight(plate, out double weight) ||weight == 0)                
            {
                costEstimationLogger.AppendError(plate.UniqueId, plate.Name, CostEstimationPart.Plate, CostEstimationErrorType.Geometry);

            }
            return weight;
        }
    }
}
