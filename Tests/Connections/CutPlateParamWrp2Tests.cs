using SyneLin.Connections.Data;
using SyneLin.Connections.Wrapper;
using Xunit;

namespace Tests.Connections
{
    public class CutPlateParamWrp2Tests
    {
        // a script editing a plate cut through the wrapper changes the stored operation, each setting under its
        // own name; the cut and the cutting part are looked up by their own stored paths; the weld is offered
        // only when the operation stores one, and reads from it
        [Fact]
        public void CutSettingsLandInTheOperationAndPartsResolveFromTheirPaths()
        {
            var engine = new MemberLatTorRestraintWrpTests.RecordingEngine();
            var data = new CutPlateData2 { ModifiedObject = "Plates[1]", CuttingObject = "Members[2]", WeldData = new WeldData { Size = 0.006 } };
            var wrp = new CutPlateParamWrp2(engine, data)
            {
                OperationId = 7,
                Name = "CUT1",
                IsActive = true,
                CutMethod = CutMethod.Mitre,
                RemainingPart = PlateSideCode.UpperSide,
                Offset = 0.015,
            };

            Assert.Equal((7, "CUT1", true), (data.OperationId, data.Name, data.IsActive));
            Assert.Equal((CutMethod.Mitre, PlateSideCode.UpperSide, 0.015), (data.CutMethod, data.RemainingPart, data.Offset));
            Assert.Equal((CutMethod.Mitre, PlateSideCode.UpperSide, 0.015), (wrp.CutMethod, wrp.RemainingPart, wrp.Offset));

            Assert.Null(wrp.ModifiedObject);
            Assert.Null(wrp.CuttingObject);
            Assert.Equal(new[] { "Plates[1]", "Members[2]" }, engine.Asked);

            Assert.Equal(0.006, wrp.Weld.Size);
            Assert.Null(new CutPlateParamWrp2(engine, new CutPlateData2()).Weld);
        }
    }
}
