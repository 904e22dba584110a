using PrideZa.OpenModelLink;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using Xunit;

namespace Tests.Connections
{
    public class ConnectionDescriptorFactoryTests
    {
        // plate "P2" belongs to the second connection only: found there (the second of its two
        // plates), not in the first
        [Fact]
        public void PlateIsFoundByOriginalIdInItsConnectionOnly()
        {
            var first = new ConnectionData();
            first.Plates.Add(new PlateData { OriginalModelId = "P1" });
            var second = new ConnectionData();
            second.Plates.Add(new PlateData { OriginalModelId = "P1" });
            var p2 = new PlateData { OriginalModelId = "P2" };
            second.Plates.Add(p2);
            var model = new OpenModel();
            model.Connections.Add(first);
            model.Connections.Add(second);

            Assert.Same(p2, ConnectionDescriptorFactory.FindPlateById(model, "P2", 1));
            Assert.Null(ConnectionDescriptorFactory.FindPlateById(model, "P2"));
        }
    }
}
