using System.Collections.Generic;
using System.Linq;
using CI.ApplicationSettings.PreDesign;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionChecks.Service.PDesign;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Tests.ConnectionChecks;
using Xunit;

namespace Tests.PreDesign
{
    public class TimberConnectingPlateStrategyTests
    {
        // a weld of operation 5 whose parameters give the weld group it belongs to (by its size)
        private static IWeld Weld(int id, double paramSize) =>
            InterfaceFake.Of<IWeld>(("Id", id), ("OperationId", 5), ("Parameters", InterfaceFake.Of<IWeldDataParam>(("Size", paramSize))));

        private static IPlate Plate(ConnectionPartType type, double t, params IWeld[] welds) =>
            InterfaceFake.Of<IPlate>(("PartType", type), ("Thickness", t), ("OperationId", 5), ("MyWelds", (IList<IWeld>)welds));

        // weld capacity estimation of a timber connecting plate: each weld group takes the largest
        // designed throat of its welds on the thickest plate of its own part type: the gusset weld on
        // the gusset plate, the lid weld on the lid, the weld and the tongue-to-lid weld both on the
        // tongue plate; a group whose plate is missing (no inserted plate) keeps its size
        [Fact]
        public void EachWeldGroupIsEstimatedFromItsOwnPlate()
        {
            var data = new TimberConnectingPlateData { OperationId = 5 };
            data.NewGussetPlateWeld.Size = 0.001;
            data.LidWeld.Size = 0.002;
            data.TonguePlateToLidWeld.Size = 0.003;
            data.InsertedPlateToLidWeld.Size = 0.004;

            var plates = new[]
            {
                Plate(ConnectionPartType.GussetPlate, 0.010, Weld(1, 0.001)),
                Plate(ConnectionPartType.GussetPlate, 0.008, Weld(2, 0.001)),
                Plate(ConnectionPartType.Lid, 0.012, Weld(3, 0.002), Weld(6, 0.003)),
                Plate(ConnectionPartType.TonguePlate, 0.015, Weld(4, 0.0), Weld(5, 0.003)),
            };
            var checks = new[] { (1, 0.005), (2, 0.009), (3, 0.006), (4, 0.007), (5, 0.008), (6, 0.011) }
                .ToDictionary(c => c.Item1, c => new WeldCheckResData { DesignedThickness = c.Item2 });
            var input = new PDInput
            {
                Parameter = InterfaceFake.OfMany<ITimberConnectingPlateParam>(new[] { typeof(ICommandData<TimberConnectingPlateData>) }, ("OperationId", 5), ("MyData", data)),
                ConnectionModel = InterfaceFake.Of<IConnectionModel>(("AllPlates", (IDictionary<int, IPlate>)plates.Select((p, i) => (p, i)).ToDictionary(x => x.i, x => x.p))),
                CheckResults = new CheckResultsData { Welds = checks },
            };

            new TimberConnectingPlateStrategy(InterfaceFake.Of<IPDSettings>()).Design(input, PreDesignType.PredesignWeldCapacityEstimation);

            Assert.Equal(0.005, data.NewGussetPlateWeld.Size, 9); // 2 is on the thinner gusset plate
            Assert.Equal(0.006, data.LidWeld.Size, 9);
            Assert.Equal(0.007, data.Weld.Size, 9);
            Assert.Equal(0.008, data.TonguePlateToLidWeld.Size, 9); // 6 is on the lid, not the tongue plate
            Assert.Equal(0.004, data.InsertedPlateToLidWeld.Size, 9);
        }
    }
}
