using System;
using System.Collections.Generic;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using PrideZa.ConnectionChecks.Extensions;
using SyneLin.WsLibCssService;
using Xunit;

namespace Tests.ConnectionChecks
{
    public class DataExtensionsTests
    {
        private static MaterialData Material(int id, string name) => new MaterialData { Id = id, IdMprl = new MaterialMprlData { Name = name } };

        // an edited connection goes back into the project store: project-wide materials are replaced
        // or added by id and the others kept, as copies; the connection's own beams and loads are
        // replaced by copies of the edited ones; a connection the store lacks is refused
        [Fact]
        public void EditedConnectionReplacesItsDataAndMergesSharedMaterials()
        {
            var id = Guid.NewGuid();
            var connection = new ConnData
            {
                Header = new ConnectionHeaderData { ConnectionID = id },
                Beams = new Dictionary<int, BeamData> { { 1, new BeamData { Id = 1, Name = "old" } } },
                ForcesPercentage = null,
            };
            var store = new ConDataContract
            {
                Connections = new Dictionary<int, ConnData> { { 10, connection } },
                Material = new Dictionary<int, MaterialData> { { 1, Material(1, "S235") }, { 2, Material(2, "S355") } },
            };
            var edited = new ConnectionDataContract
            {
                HeaderData = new ConnectionHeaderData { ConnectionID = id },
                Materials = new Dictionary<int, MaterialData> { { 1, Material(1, "S275") }, { 3, Material(3, "S460") } },
                Beams = new Dictionary<int, BeamData> { { 3, new BeamData { Id = 3, Name = "B3" } } },
                Loads = new Dictionary<int, LoadEffectData> { { 4, new LoadEffectData { Id = 4, Name = "LE1" } } },
            };

            store.UpdateBy(edited);

            Assert.Equal(new[] { (1, "S275"), (2, "S355"), (3, "S460") }, store.Material.OrderBy(m => m.Key).Select(m => (m.Key, m.Value.ReadName())));
            Assert.NotSame(edited.Materials[1], store.Material[1]);
            Assert.Equal("B3", Assert.Single(connection.Beams, b => b.Key == 3).Value.Name);
            Assert.Single(connection.Beams);
            Assert.NotSame(edited.Beams[3], connection.Beams[3]);
            Assert.Equal("LE1", connection.Loads[4].Name);

            var other = new ConnectionDataContract { HeaderData = new ConnectionHeaderData { ConnectionID = Guid.NewGuid() } };
            Assert.Throws<InvalidOperationException>(() => store.UpdateBy(other));
        }

        // a stored connection without force percentages, temperatures or clipping boxes takes the
        // edited connection's ones
        [Fact]
        public void EditedPercentagesTemperaturesAndClippingBoxesReachAStoredConnectionThatHadNone()
        {
            var id = Guid.NewGuid();
            var connection = new ConnData { Header = new ConnectionHeaderData { ConnectionID = id } };
            var store = new ConDataContract { Connections = new Dictionary<int, ConnData> { { 10, connection } } };
            var edited = new ConnectionDataContract
            {
                HeaderData = new ConnectionHeaderData { ConnectionID = id },
                ForcesPercentage = new Dictionary<int, InternalForcesData> { { 5, new InternalForcesData { Id = 5, N = 0.5 } } },
                TemperatureComponents = new Dictionary<int, TemperatureData> { { 6, new TemperatureData { Id = 6 } } },
                ClippingBox = new Dictionary<int, ClippingBoxData> { { 7, new ClippingBoxData { Id = 7, Name = "Box" } } },
            };

            store.UpdateBy(edited);

            Assert.Equal(0.5, connection.ForcesPercentage[5].N);
            Assert.Equal(6, connection.TemperatureComponents[6].Id);
            Assert.Equal("Box", connection.ClippingBox[7].Name);
        }
    }
}
