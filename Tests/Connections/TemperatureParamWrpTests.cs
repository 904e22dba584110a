using SyneLin.Connections.Data;
using SyneLin.Connections.Wrapper;
using Xunit;

namespace Tests.Connections
{
    public class TemperatureParamWrpTests
    {
        // a script setting the temperature through the wrapper changes the stored operation; the heated parts
        // are listed from the model by the path the operation stores, and asked again while none are found
        [Fact]
        public void TemperatureLandsInTheOperationAndPartsAreListedFromTheStoredPath()
        {
            var engine = new MemberLatTorRestraintWrpTests.RecordingEngine();
            var data = new TemperatureCmdData { TemperatureParts = "Plates[1..3]" };
            var wrp = new TemperatureParamWrp(engine, data) { Temperature = 550, Name = "FIRE", OperationId = 3 };

            Assert.Equal((550.0, "FIRE", 3), (data.Temperature, data.Name, data.OperationId));
            Assert.Equal(550.0, wrp.Temperature);

            Assert.Null(wrp.TemperatureParts);
            Assert.Null(wrp.TemperatureParts);
            Assert.Equal(new[] { "Plates[1..3]", "Plates[1..3]" }, engine.Asked);
        }
    }
}
