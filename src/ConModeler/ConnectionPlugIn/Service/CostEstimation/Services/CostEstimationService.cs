/*
 * Runs the whole cost estimate for one connection model. Cost settings come from the application
 * settings, or from the code type's defaults when none were found, and are kept for later calls.
 * Four estimators (plates, bolts, welds, hole drilling) run in that order against one results
 * object. They share one unit cost service, one weight service and one logger, and each adds its
 * items and then its share of the total. At the end, the logger's accumulated errors become the
 * result's log message.
 */
using System.Collections.Generic;
using CI.ApplicationSettings.Cost;
using CI.ProjectData;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Plates;
using SyneLin.WsLibCssService;
using PrideZa.SettingsStore.SettingsFactory;
using SyneLin.Connections.Model;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Bolts;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Welds;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.HoleDrilling;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.Services
{
    public class CostEstimationService : ICostEstimationService
    {
        private CodeType codeType { get; set; }
        public CostEstimationService(IAppSettings appSettings, CodeType codeType)
        {
            this.codeType = codeType;
            Reset(appSettings);
        }

        #region Properties

        public ICostSettings CostSettings { get; private set; }

        #endregion

        public void Reset(IAppSettings appSettings)
        {
            // A null appSettings leaves CostSettings null, which EstimateCost later replaces with
            // defaults.
            CostSettings = (ICostSettings)appSettings?.GetSettings(CI.ApplicationSettings.SettingsType.CostSettings);
        }

        public CostEstimationResults EstimateCost(IConnectionModel connectionModel)
        {
            if (CostSettings == null)
            {
                // The defaults are stored in CostSettings, so later estimates reuse them until
                // Reset is called again.
                CostSettings = new SettingsFactoryCreator(codeType).CreateSettingsFactory().CreateDefaultCostSettings();
            }

            List<ICostEstimator> costEstimators = new List<ICostEstimator>();
            costEstimators.Add(new PlateCostEstimatorsWrapper(connectionModel));
            costEstimators.Add(new BoltCostEstimatorsWrapper(connectionModel));
            costEstimators.Add(new WeldCostEstimatorsWrapper(connectionModel, CostSettings));
            costEstimators.Add(new HoleDrillingCostEstimator(CostSettings));
            var costEstimationResults = new CostEstimationResults();

            IUnitCostService unitCostService = new UnitCostService(CostSettings, codeType);
            IElementWeightService elementWeightService = new ElementWeightService();
            CostEstimationLogger costEstimationLogger = new CostEstimationLogger();

            // UpdateTotalCost follows each EstimateCost directly, so TotalEstimatedCost on the
            // fresh results object grows estimator by estimator.
            foreach (var costEstimator in costEstimators)
            {
                costEstimator.EstimateCost(costEstimationResults, unitCostService, elementWeightService, costEstimationLogger);
                costEstimator.UpdateTotalCost(costEstimationResults);
            }
            
            // Errors from all four estimators are read here, after every estimator has run.
            costEstimationResults.LogMessage = costEstimationLogger.GetErrorLog();
            return costEstimationResults;
        }
    }
}
