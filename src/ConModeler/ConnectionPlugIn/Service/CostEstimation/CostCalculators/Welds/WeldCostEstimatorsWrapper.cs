/*
 * Splits the connection's welds by type and runs one estimator per weld. Butt welds go to
 * ButtWeldCostEstimator and every other type, D included, to FilletWeldCostEstimator, and each
 * result goes into its own list on the shared results object. UpdateTotalCost then adds the sum of
 * both lists to the running total, so it must follow EstimateCost on the same results.
 */
using CI.ApplicationSettings.Cost;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System.Collections.Generic;
using System.Linq;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Welds
{
    public class WeldCostEstimatorsWrapper : ICostEstimator
    {
        private IConnectionModel connectionModel;
        private ICostSettings costSettings;

        public WeldCostEstimatorsWrapper(IConnectionModel connectionModel, ICostSettings costSettings)
        {
            this.connectionModel = connectionModel;
            this.costSettings = costSettings;
        }

        public void EstimateCost(CostEstimationResults costEstimationResults, IUnitCostService unitCostService, IElementWeightService elementWeightService, ICostEstimationLogger costEstimationLogger)
        {
            // Both lists are replaced on each call, discarding earlier weld results.
            // UpdateTotalCost relies on them being non-null.
            costEstimationResults.ButtWeldCosts = new List<CostEstimationItemWeld>();
            costEstimationResults.FilletWeldCosts = new List<CostEstimationItemWeld>();
            foreach (var weld in connectionModel.Welds.Values)
            {
                // A null entry gets an object error with id 0 and is skipped, so it adds nothing
                // to either list.
                if(weld == null)
                {
                    costEstimationLogger.AppendError(0, "", CostEstimationPart.Weld, CostEstimationErrorType.Object);
                    continue;
                }
                if(weld.WeldType == WeldTypeCode.Butt)
                {
                    ICostEstimationItemBase results = new ButtWeldCostEstimator(weld, costSettings, unitCostService, elementWeightService, costEstimationLogger).GetResults();
                    // The cast holds because both weld estimators return CostEstimationItemWeld.
                    costEstimationResults.ButtWeldCosts.Add((CostEstimationItemWeld)results);
                }
                else
                {
                    ICostEstimationItemBase results = new FilletWeldCostEstimator(weld, unitCostService, elementWeightService, costEstimationLogger).GetResults();
                    costEstimationResults.FilletWeldCosts.Add((CostEstimationItemWeld)results);
                }
            }
        }

        public void UpdateTotalCost(CostEstimationResults costEstimationResults)
        {
            // Adds rather than assigns, so totals from estimators run earlier are kept. Calling
            // this twice would count the welds twice.
            costEstimationResults.TotalEstimatedCost += costEstimationResults.FilletWeldCosts.Sum(b => b.Cost) + costEstimationResults.ButtWeldCosts.Sum(b => b.Cost);
        }
        }
}
