using PrideZa.OpenModelLink;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using Xunit;

namespace Tests.Connections
{
    // the open-model link finds a weld's parts by original id: a beam only among the beams of the
    // connection at the index (ConnectionDescriptor itself holds WPF points and cannot be built
    // under Mono, so the weld pairing and Create are not reached here)
    public class OpenModelConnectionDescriptorTests
    {
        // "B2" is a beam of the second connection and a plate of the first: found as the beam of
        // the second, not in the first, and not among the plates; a connection with no beam list
        // gives null
        [Fact]
        public void BeamIsFoundByOriginalIdAmongTheBeamsOfItsConnection()
        {
            var first = new ConnectionData();
            first.Plates.Add(new PlateData { OriginalModelId = "B2" });
            first.Beams.Add(new BeamData { OriginalModelId = "B1" });
            var second = new ConnectionData();
            second.Beams.Add(new BeamData { OriginalModelId = "B1" });
            var b2 = new BeamData { OriginalModelId = "B2" };
            second.Beams.Add(b2);
            var model = new OpenModel();
            model.Connections.Add(first);
            model.Connections.Add(second);

            Assert.Same(b2, ConnectionDescriptorFactory.FindBeamById(model, "B2", 1));
            Assert.Null(ConnectionDescriptorFactory.FindBeamById(model, "B2"));

            first.Beams = null;
            Assert.Null(ConnectionDescriptorFactory.FindBeamById(model, "B1"));
        }
    }
}
