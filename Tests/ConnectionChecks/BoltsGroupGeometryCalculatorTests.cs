using PrideZa.ConnectionChecks.Service.AutoDesign;
using Xunit;

namespace Tests.ConnectionChecks
{
    public class BoltsGroupGeometryCalculatorTests
    {
        private sealed class Placement : IBoltsPlacement
        {
            public double PlateHeight { get; set; }
            public double PlateLength { get; set; }
            public int Rows { get; set; }
            public int Columns { get; set; }
            public double Spacing { get; set; }
            public double EdgeDistanceVertical { get; set; }
            public double EdgeDistanceHorizontal { get; set; }
            public int NumberOfBolts { get; set; }
        }

        // bolts are numbered plate by plate, row by row on a square pitch; the group's centre is the
        // plain average and each bolt's distance is measured from it
        [Fact]
        public void BoltsOfRepeatedPlatesAreMeasuredFromTheGroupCentre()
        {
            // 2 x 2 bolts at 60 on plates 100 long, two plates side by side 20 apart (second at x 120):
            // bolts 1-4 at (0,0) (60,0) (0,60) (60,60), bolts 5-8 at (120,0) (180,0) (120,60) (180,60)
            var placement = new Placement { PlateHeight = 100, PlateLength = 100, Rows = 2, Columns = 2, Spacing = 60, NumberOfBolts = 4 };
            var geometry = new BoltsGroupGeometryCalculator(new BoltsPlacementsGroup(placement, 1, 2, 50, 20));

            // x: 720 / 8 = 90, y: 240 / 8 = 30
            Assert.Equal(90.0, geometry.CenterOfGravity.X, 9);
            Assert.Equal(30.0, geometry.CenterOfGravity.Y, 9);

            var distances = geometry.DistancesFromCOGByBoltID;
            Assert.Equal(8, distances.Count);
            Assert.Equal(94.868330, distances[1], 6); // sqrt(90^2 + 30^2)
            Assert.Equal(42.426407, distances[2], 6); // sqrt(30^2 + 30^2)
            Assert.Equal(42.426407, distances[7], 6); // (120,60): sqrt(30^2 + 30^2)
            Assert.Equal(94.868330, distances[8], 6);

            var toFirst = geometry.DistancesVectorsByBoltID[1];
            Assert.Equal((-90.0, -30.0), (toFirst.DirectionX, toFirst.DirectionY));
        }
    }
}
