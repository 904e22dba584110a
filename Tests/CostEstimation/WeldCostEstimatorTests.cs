using System.Collections.Generic;
using System.Linq;
using CI.ApplicationSettings.Cost;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Welds;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Xunit;

namespace Tests.CostEstimation
{
    public class WeldCostEstimatorTests
    {
        private sealed class Part : IWeldable
        {
            public double Thickness { get; set; }
            public IMaterial Material { get; set; }
            public IList<IWeld> MyWelds { get; } = new List<IWeld>();
            public int Id { get; set; }
            public string Name { get; set; }
            public int UniqueId { get; set; }
            public int OperationId { get; set; }
            public int OperationSubId { get; set; }
            public object Parameters { get; set; }
            public bool IsValidForAnalysis { get; set; }
        }

        private sealed class Weld : IWeld
        {
            public IWeldable[] ConnectedParts { get; set; }
            public IWeldable[] GetConnectedParts() => ConnectedParts;
            public WeldTypeCode WeldType { get; set; }
            public double Size { get; set; }
            public IMaterial Material { get; set; }
            public IMaterial GetMaterial() => Material;
            public WeldGeometry Geometry { get; set; }
            public WeldLinePlacemet Placement { get; set; }
            public object Owner { get; set; }
            public int Id { get; set; }
            public string Name { get; set; }
            public int UniqueId { get; set; }
            public int OperationId { get; set; }
            public int OperationSubId { get; set; }
            public object Parameters { get; set; }
            public bool IsValidForAnalysis { get; set; }
        }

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

        private sealed class Prices : IUnitCostService
        {
            public double GetButtWeldUnitCost(IWeld weld) => 3.0;
            public double GetConnectorUnitCost(IConnector connector) => 0;
            public double GetFilletWeldUnitCost(IWeld weld) => 5.0;
            public double GetSteelUnitCost(IPlate plate) => 0;
        }

        private sealed class Log : ICostEstimationLogger
        {
            public readonly List<(int, CostEstimationPart, CostEstimationErrorType)> Errors = new List<(int, CostEstimationPart, CostEstimationErrorType)>();
            public void AppendError(int elementId, string elementName, CostEstimationPart part, CostEstimationErrorType errorType) => Errors.Add((elementId, part, errorType));
            public string GetErrorLog() => null;
        }

        // a weld 0.5 m long between plates 20 and 30 mm thick
        private static Weld Of(WeldTypeCode type, double size, double length = 0.5, int id = 1) => new Weld
        {
            UniqueId = id, WeldType = type, Size = size, Placement = WeldLinePlacemet.Center,
            ConnectedParts = new IWeldable[] { new Part { Thickness = 0.030 }, new Part { Thickness = 0.020 } },
            Geometry = new WeldGeometry { Line1 = new PolyLine3D(new[] { new LineSegment3D(new Point3D(0, 0, 0), new Point3D(length, 0, 0)) }) },
        };

        private static CostEstimationItemWeld Butt(Weld weld, Settings settings, Log log) =>
            (CostEstimationItemWeld)new ButtWeldCostEstimator(weld, settings, new Prices(), new ElementWeightService(), log).GetResults();

        // a fillet weld weighs throat^2 * length * 7850, a double (D) one twice that; leg = throat * sqrt 2
        [Fact]
        public void FilletWeldIsPricedByThroatSquaredAndLength()
        {
            var item = (CostEstimationItemWeld)new FilletWeldCostEstimator(Of(WeldTypeCode.D, 0.005), new Prices(), new ElementWeightService(), new Log()).GetResults();

            // 0.005^2 * 0.5 * 7850 * 2 = 0.19625 kg, at 5 a kg
            Assert.Equal(0.19625, item.TotalWeight, 9);
            Assert.Equal(0.98125, item.Cost, 9);
            Assert.Equal(0.0070711, item.LegSize, 7);
            Assert.Equal(0.005, item.ThroatThickness);
        }

        // a butt weld takes the thinnest welded part: single bevel 0.6 t^2, double bevel 0.35 t^2 only
        // when the setting allows it and t is over the limit; other types are weighed as fillets; a
        // weightless weld is logged
        [Fact]
        public void ButtWeldBevelFollowsTheSettingsAndThickness()
        {
            var log = new Log();
            var thick = new Settings { AssumeDoubleBevelWeldsForThickPlates = true, ButtWeldPlateThicknessLowerLimit = 0.015 };

            // 0.35 * 0.02^2 * 0.5 * 7850 = 0.5495 kg, at 3 a kg
            var doubleBevel = Butt(Of(WeldTypeCode.Butt, 0.005), thick, log);
            Assert.Equal(0.020, doubleBevel.PlateThickness);
            Assert.Equal(0.5495, doubleBevel.TotalWeight, 9);
            Assert.Equal(1.6485, doubleBevel.Cost, 9);

            // 0.6 * 0.02^2 * 0.5 * 7850 = 0.942 kg: setting off, or plate not over the limit
            Assert.Equal(0.942, Butt(Of(WeldTypeCode.Butt, 0.005), new Settings { ButtWeldPlateThicknessLowerLimit = 0.015 }, log).TotalWeight, 9);
            Assert.Equal(0.942, Butt(Of(WeldTypeCode.Butt, 0.005), new Settings { AssumeDoubleBevelWeldsForThickPlates = true, ButtWeldPlateThicknessLowerLimit = 0.025 }, log).TotalWeight, 9);

            // not a butt type: 0.005^2 * 0.5 * 7850 = 0.098125 kg
            Assert.Equal(0.098125, Butt(Of(WeldTypeCode.Fillet, 0.005), thick, log).TotalWeight, 9);
            Assert.Empty(log.Errors);

            var empty = Butt(Of(WeldTypeCode.Butt, 0.005, length: 0, id: 9), thick, log);
            Assert.Equal(0.0, empty.Cost);
            // (the weight is read twice, so the same entry comes twice; the logger keeps one)
            Assert.Equal(new[] { (9, CostEstimationPart.Weld, CostEstimationErrorType.Geometry) }, log.Errors.Distinct());
        }
    }
}
