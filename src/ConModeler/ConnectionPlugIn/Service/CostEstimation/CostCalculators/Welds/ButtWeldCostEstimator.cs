/*
 * Prices one butt weld. GetResults first derives the thickness of the connected part, then asks
 * the unit cost service for a butt weld rate and the weight service for the weld metal weight, and
 * returns both with their product. The weight model depends on the settings: thick plates may be
 * treated as double-bevel welds and thinner ones as single-bevel, while welds that are not butt
 * welds use the fillet formula. Any zero weight is logged as a geometry error and still returned.
 */
using CI.ApplicationSettings.Cost;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Welds
{
    public class ButtWeldCostEstimator : IItemCostEstimator
    {
        IWeld weld;
        ICostSettings costSettings;
        IUnitCostService unitCostService;
        IElementWeightService elementWeightService;
        ICostEstimationLogger costEstimationLogger;

        /// <summary>
        /// Set only by GetResults, and GetWeight reads it. Calling GetWeight on its own first
        /// therefore sees a thickness of 0.
        /// </summary>
        private double plateTh { get; set; }


        
        public ButtWeldCostEstimator(IWeld weld, ICostSettings costSettings, IUnitCostService unitCostService, IElementWeightService elementWeightService, ICostEstimationLogger costEstimationLogger)
        {
            this.weld = weld;
            this.costSettings = costSettings;
            this.unitCostService = unitCostService;
            this.elementWeightService = elementWeightService;
            this.costEstimationLogger = costEstimationLogger;
        }

        public ICostEstimationItemBase GetResults()
        {
            // Must run before GetWeight below, which chooses and sizes its formula from this
            // thickness.
            this.plateTh = CostEstimationUtil.GetWeldConnectedPartThickness(this.weld);
            return new CostEstimationItemWeld()
            {
                UniqueId = weld.UniqueId,
                WeldType = weld.WeldType,
                PlateThickness = plateTh,
                UnitCost = GetUnitCost(),
                TotalWeight = GetWeight(),
                Cost = GetUnitCost() * GetWeight()
            };
        }


        public double GetUnitCost()
        {
            // The service derives the connected part thickness again itself, rather than reading
            // plateTh.
            return unitCostService.GetButtWeldUnitCost(weld);
        }

        public double GetWeight()
        {
            if (weld.WeldType == WeldTypeCode.Butt)
            {
                // The comparison is strictly greater, so a plate exactly at the lower limit uses
                // the single-bevel formula. Example: with a limit of 20 and the setting on, a
                // plate of 25 takes the double-bevel path and a plate of 20 does not.
                if (costSettings.AssumeDoubleBevelWeldsForThickPlates && plateTh > costSettings.ButtWeldPlateThicknessLowerLimit)
                {
                    var weight = elementWeightService.CalculateDoubleBevelWeldWeight(weld, plateTh);
                    if (weight == 0)
                    {
                        costEstimationLogger.AppendError(weld.UniqueId, weld.Name, CostEstimationPart.Weld, CostEstimationErrorType.Geometry);
                    }
                    return weight;
                }
                else
                {
                    var weight = elementWeightService.CalculateBevelWeldWeight(weld, plateTh);
                    if (weight == 0)
                    {
                        costEstimationLogger.AppendError(weld.UniqueId, weld.Name, CostEstimationPart.Weld, CostEstimationErrorType.Geometry);
                    }
                    return weight;
                }
            }
            else
            {
                // Reached only for weld types other than Butt. It uses the fillet formula based on
                // weld size and ignores plateTh.
                var weight = elementWeightService.CalculateFilletWeldWeight(weld);
                if (weight == 0)
                {
                    costEstimationLogger.AppendError(weld.UniqueId, weld.Name, CostEstimationPart.Weld, CostEstimationErrorType.Geometry);
                }
                return weight;
            }
        }
    }
}
