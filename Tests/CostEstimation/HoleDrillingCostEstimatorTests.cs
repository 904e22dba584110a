using System.Collections.Generic;
using CI.ApplicationSettings.Cost;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.HoleDrilling;
using Xunit;

namespace Tests.CostEstimation
{
    public class HoleDrillingCostEstimatorTests
    {
        private sealed class Settings : ICostSettings
        {
            public IList<CostItem> SteelPartsCost { get; set; }
            public IList<CostItem> FilletWeldsCost { get; set; }
            public IList<CostItem> ButtWeldsCost { get; set; }
            public List<CostItemsGroup> BoltGradesCost { get; set; }
            public bool AssumeDoubleBevelWeldsForThickPlates { get; set; }
            public double ButtWeldPlateThicknessLowerLimit { get; set; }
            public double HoleDrillCostEstimationPercentage { get; set; }
        }

        // drilling costs a share of all bolt costs and is added to the running total
        [Fact]
        public void DrillingIsAShareOfTheBoltCostsAddedToTheTotal()
        {
            var results = new CostEstimationResults
            {
                BoltCosts = new List<CostEstimationItemBolt> { new CostEstimationItemBolt { Cost = 120.0 }, new CostEstimationItemBolt { Cost = 80.0 } },
                TotalEstimatedCost = 1000.0,
            };
            var estimator = new HoleDrillingCostEstimator(new Settings { HoleDrillCostEstimationPercentage = 0.15 });

            estimator.EstimateCost(results, null, null, null);
            estimator.UpdateTotalCost(results);

            // (120 + 80) * 0.15 = 30; 1000 + 30
            Assert.Equal(30.0, results.HoleDrillingCost, 9);
            Assert.Equal(1030.0, results.TotalEstimatedCost, 9);
        }
    }
}
