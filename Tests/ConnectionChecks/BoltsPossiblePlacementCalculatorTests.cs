using System.Linq;
using CI.ApplicationSettings.PreDesign;
using PrideZa.ConnectionChecks.Service.AutoDesign;
using SyneLin.Connections.Model;
using Xunit;

namespace Tests.ConnectionChecks
{
    public class BoltsPossiblePlacementCalculatorTests
    {
        private sealed class Settings : IAutoDesignSettings
        {
            public double PrecisionRoundingPlate => 25;
            public double PrecisionRoundingBoltGrid => 5;
            public double BoltsEndDistanceMultiplier => 1.5;
            public double BoltsEdgeDistanceMultiplier => 1.2;
            public double BoltsSpacingMultiplier => 2.9;
        }

        private sealed class Bolt : IConnectorProperties
        {
            public string BoltAssemblyName => "M20";
            public double Diameter => 20;
            public double BoreHole => 22;
            public double ConnectorGrossArea => 0;
            public double ConnectorTensileArea => 0;
            public double DiagonalHeadDiameter => 0;
            public double HeadThickness => 0;
            public double WasherThickness => 0;
            public double WasherDiameter => 0;
            public bool WasherAtHeat => false;
            public bool WasherAtNut => false;
            public double HeadDiameter => 0;
            public double NutThickness => 0;
            public double NutDiameter => 0;
            public string GradeName => "8.8";
            public double fu => 0;
            public double fy => 0;
        }

        // margin max(1.5, 1.2) * 20 = 30; spacing 2.9 * 20 = 58 -> 60 (step 5); size 60 + (n-1) * 60,
        // rounded up to 25: 1 -> 75, 2 -> 125, 3 -> 200, 4 -> 250. Plate at most 200 high, 100 long,
        // up to 4 bolts: only single columns of 1, 2, 3 rows fit (a second column is 125 long)
        [Fact]
        public void OnlyGridsFittingTheRoundedPlateAreKept()
        {
            var calc = new BoltsPossiblePlacementCalculator(new Settings(), new Bolt(), 200, 100, 4);

            var grids = calc.GetAllPossibleBoltsPlacements()
                .Select(p => (p.Rows, p.Columns, p.PlateHeight, p.PlateLength, p.Spacing)).ToList();

            Assert.Equal(new[] { (1, 1, 75.0, 75.0, 60.0), (2, 1, 125.0, 75.0, 60.0), (3, 1, 200.0, 75.0, 60.0) }, grids);
        }
    }
}
