using System.Collections.Generic;
using System.Linq;
using CI.ApplicationSettings.Cost;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Welds;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Xunit;
using Fake = Tests.ConModeler.PlateCostEstimatorsWrapperTests.Fake;

namespace Tests.ConModeler
{
    public class WeldCostEstimatorsWrapperTests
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

        // a weld 0.5 m long between plates 30 and 20 mm thick
        private static IWeld Of(int id, WeldTypeCode type) => new Weld(Report.PlateCostEstimatorTests.Of(1, 0.1, 0.1, 0.030), Report.PlateCostEstimatorTests.Of(2, 0.1, 0.1, 0.020))
        {
            UniqueId = id, Name = "W" + id, WeldType = type, Size = 0.005,
            Geometry = new WeldGeometry { Line1 = new PolyLine3D(new[] { new LineSegment3D(new Point3D(0, 0, 0), new Point3D(0.5, 0, 0)) }) },
        };

        // butt welds are priced as bevel welds of the thinner plate, every other type as a fillet
        // weld; a missing weld is logged; both sums go to the running total
        [Fact]
        public void ButtWeldsAndOtherWeldsArePricedApart()
        {
            var model = Fake.Of<IConnectionModel>(("Welds", (IDictionary<int, IWeld>)new Dictionary<int, IWeld>
            {
                [1] = Of(1, WeldTypeCode.Butt),
                [2] = Of(2, WeldTypeCode.Fillet),
                [3] = null,
                [4] = Of(4, WeldTypeCode.D),
            }));
            var results = new CostEstimationResults { TotalEstimatedCost = 1.0 };
            var log = new CostEstimationLogger();
            ICostEstimator wrapper = new WeldCostEstimatorsWrapper(model, new Settings { ButtWeldPlateThicknessLowerLimit = 0.015 });

            wrapper.EstimateCost(results, new PlateCostEstimatorsWrapperTests.Prices(), new ElementWeightService(), log);
            wrapper.UpdateTotalCost(results);

            // butt: 0.6 * 0.020^2 * 0.5 * 7850 = 0.942 kg at 3 a kg = 2.826
            Assert.Equal(1, results.ButtWeldCosts.Single().UniqueId);
            Assert.Equal(2.826, results.ButtWeldCosts.Single().Cost, 9);
            // fillet: 0.005^2 * 0.5 * 7850 = 0.098125 kg at 5 a kg; a double fillet (D) twice that
            Assert.Equal(new[] { 2, 4 }, results.FilletWeldCosts.Select(w => w.UniqueId));
            Assert.Equal(0.490625, results.FilletWeldCosts[0].Cost, 9);
            Assert.Equal(0.98125, results.FilletWeldCosts[1].Cost, 9);
            Assert.Equal(1.0 + 2.826 + 0.490625 + 0.98125, results.TotalEstimatedCost, 9);
            Assert.Equal("\t Weld : CostEstimationInfoMsgUndefinedObject" + System.Environment.NewLine, log.GetErrorLog());
        }
    }
}
