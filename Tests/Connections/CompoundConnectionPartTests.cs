using System.Collections.Generic;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Xunit;
using Plate = Tests.Report.PlateCostEstimatorTests.Plate;

namespace Tests.Connections
{
    public class CompoundConnectionPartTests
    {
        private sealed class Part : CompoundConnectionPart
        {
            public Part() : base(null) { }
        }

        // a part's plates are counted by index in their order, an uncoiled base plate taking no index;
        // past the last counted plate there is none
        [Fact]
        public void IndexedPlatesSkipUncoiledBasePlates()
        {
            var web = new Plate { Id = 1 };
            var basePlate = new Plate { Id = 2, PlateType = PlateType.UncoiledBasePlate };
            var flange = new Plate { Id = 3 };
            var part = new Part();
            part.Plates = new Dictionary<int, IPlate> { { 1, web }, { 2, basePlate }, { 3, flange } };

            Assert.Same(web, part.GetIndexPlate(0));
            Assert.Same(flange, part.GetIndexPlate(1));
            Assert.Null(part.GetIndexPlate(2));
            Assert.Same(basePlate, part.GetPlate(2));
            Assert.Null(part.GetPlate(4));
        }
    }
}
