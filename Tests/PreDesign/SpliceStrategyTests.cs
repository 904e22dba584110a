using System.Collections.Generic;
using CI.ApplicationSettings.PreDesign;
using GALVENO.StructModel.Libraries.Material;
using PrideZa.ConnectionChecks.Service.PDesign;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Parameters;
using Tests.ConnectionChecks;
using ConnectedBeam = Tests.ConnectionChecks.ConnectedBeam;
using Xunit;

namespace Tests.PreDesign
{
    public class SpliceStrategyTests
    {
        private static (SpliceData data, PDInput input) Splice(ConnectionType type)
        {
            var member = new ConnectedBeam { Plates = new Dictionary<int, IPlate>
            {
                [1] = InterfaceFake.Of<IPlate>(("Material", InterfaceFake.Of<IMatSteel>(("Id", 5)))),
            } };
            var data = new SpliceData { ConnectionType = type };
            var param = InterfaceFake.OfMany<ISpliceParam>(new[] { typeof(ICommandData<SpliceData>) }, ("Member", member), ("MyData", data));
            return (data, new PDInput { Parameter = param, ConnectionModel = new ConnectionModel() });
        }

        // the splice starts 150 mm wide (5" imperial) with a 10 mm (1/2") backing plate 10 mm (1/2")
        // off, in the member's steel; a welded splice has no bolts to design, and a bolted one whose
        // splice plate is not yet in the model (no material to design from) keeps these values
        [Fact]
        public void SpliceStartsWithRoundedDefaultsAndKeepsThemWithoutBoltsToDesign()
        {
            var (data, input) = Splice(ConnectionType.WeldedSplice);
            new SpliceStrategy(InterfaceFake.Of<IPDSettings>(("PreferredRounding", PreferredRounding.Metric))).Design(input, PreDesignType.Predesign);

            Assert.Equal((0.15, 0.15, 0.0, 0.0), (data.B1, data.B2, data.Offset1, data.Offset2));
            Assert.Equal((0.01, 0.01), (data.BackingPlateThickness, data.BackingPlateOffset));
            Assert.Equal("#5", data.PlateMaterialName);

            var (bolted, boltedInput) = Splice(ConnectionType.Bolted);
            new SpliceStrategy(InterfaceFake.Of<IPDSettings>(("PreferredRounding", PreferredRounding.Imperial))).Design(boltedInput, PreDesignType.Predesign);

            Assert.Equal((0.127, 0.127), (bolted.B1, bolted.B2));
            Assert.Equal((0.0127, 0.0127), (bolted.BackingPlateThickness, bolted.BackingPlateOffset));
            Assert.Equal(PositionRelatedTo.Plate, bolted.Fastening.RowsPosition);
        }
    }
}
