using System.Collections.Generic;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Bolts;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using SyneLin.Connections.Model;
using Xunit;

namespace Tests.CostEstimation
{
    public class BoltCostEstimatorTests
    {
        private sealed class Properties : IConnectorProperties
        {
            public string BoltAssemblyName { get; set; }
            public double Diameter { get; set; }
            public double BoreHole { get; set; }
            public double ConnectorGrossArea { get; set; }
            public double ConnectorTensileArea { get; set; }
            public double DiagonalHeadDiameter { get; set; }
            public double HeadThickness { get; set; }
            public double WasherThickness { get; set; }
            public double WasherDiameter { get; set; }
            public bool WasherAtHeat { get; set; }
            public bool WasherAtNut { get; set; }
            public double HeadDiameter { get; set; }
            public double NutThickness { get; set; }
            public double NutDiameter { get; set; }
            public string GradeName { get; set; }
            public double fu { get; set; }
            public double fy { get; set; }
        }

        private sealed class Bolt : IConnector
        {
            public IConnectorProperties Properties { get; set; }
            public System.Windows.Point PositionInGrid { get; set; }
            public double Length { get; set; }
            public int Id { get; set; }
            public string Name { get; set; }
            public int UniqueId { get; set; }
            public int OperationId { get; set; }
            public int OperationSubId { get; set; }
            public object Parameters { get; set; }
            public bool IsValidForAnalysis { get; set; }
        }

        private sealed class Prices : IUnitCostService
        {
            public double GetButtWeldUnitCost(IWeld weld) => 0;
            public double GetConnectorUnitCost(IConnector connector) => 2.0;
            public double GetFilletWeldUnitCost(IWeld weld) => 0;
            public double GetSteelUnitCost(IPlate plate) => 0;
        }

        private sealed class Log : ICostEstimationLogger
        {
            public readonly List<(int, CostEstimationPart, CostEstimationErrorType)> Errors = new List<(int, CostEstimationPart, CostEstimationErrorType)>();
            public void AppendError(int elementId, string elementName, CostEstimationPart part, CostEstimationErrorType errorType) => Errors.Add((elementId, part, errorType));
            public string GetErrorLog() => null;
        }

        // a bolt is priced by its steel weight (7850 kg/m3): length = grip + washers + nut + d/5
        // rounded up to cm, 2/3 of it at the gross area and 1/3 at the tensile area, the hexagon
        // head (x 0.83) and nut less the hole, and each washer ring
        [Fact]
        public void BoltIsPricedByItsWeightAndAWeightlessBoltIsLogged()
        {
            var m16 = new Properties
            {
                BoltAssemblyName = "M16 8.8", Diameter = 0.016, ConnectorGrossArea = 2.0e-4, ConnectorTensileArea = 1.57e-4,
                HeadDiameter = 0.024, HeadThickness = 0.010, NutDiameter = 0.024, NutThickness = 0.013,
                WasherAtHeat = true, WasherAtNut = true, WasherThickness = 0.003, WasherDiameter = 0.030,
            };
            var log = new Log();
            var estimator = new BoltCostEstimator(new Bolt { UniqueId = 7, Properties = m16 }, 0.020, new Prices(), new ElementWeightService(), log);

            var item = Assert.IsType<CostEstimationItemBolt>(estimator.GetResults());

            // length: 0.003 + 0.003 + 0.020 + 0.013 + 0.0032 = 0.0422 -> 0.05
            // shank 2e-4 * 0.0333 + 1.57e-4 * 0.0167 = 9.2833e-6; head 0.866 * 0.024^2 * 0.010 * 0.83 = 4.1403e-6;
            // nut (4.9883e-4 - 1.57e-4) * 0.013 = 4.4438e-6; washers 2 * pi (0.015^2 - 0.008^2) * 0.003 = 3.0348e-6
            // 2.09022e-5 m3 * 7850 = 0.164082 kg
            Assert.Equal(0.164082, item.TotalWeight, 6);
            Assert.Equal(2.0 * 0.164082, item.Cost, 5);
            Assert.Equal("M16 8.8", item.Name);
            Assert.Empty(log.Errors);

            // nothing to weigh: priced at zero and logged as a geometry fault of the bolt
            var empty = new BoltCostEstimator(new Bolt { UniqueId = 8, Properties = new Properties() }, 0.0, new Prices(), new ElementWeightService(), log);
            Assert.Equal(0.0, ((CostEstimationItemBolt)empty.GetResults()).Cost);
            Assert.Contains((8, CostEstimationPart.Bolt, CostEstimationErrorType.Geometry), log.Errors);
        }
    }
}
