using SyneLin.Connections.Data;
using SyneLin.Connections.Wrapper;
using Xunit;

namespace Tests.Connections
{
    public class GeneralWeldParamWrpTests
    {
        // each welded edge and surface is looked up by its own stored path
        [Fact]
        public void EdgeAndSurfaceAreResolvedFromTheirOwnPaths()
        {
            var engine = new MemberLatTorRestraintWrpTests.RecordingEngine();
            var data = new GeneralWeldData
            {
                WeldedMemberEdgePath = "Members[1]",
                WeldedPlateEdgePath = "Plates[2]",
                WeldedMemberSurfacePath = "Members[3]",
                WeldedPlateSurfacePath = "Plates[4]",
            };
            var wrp = new GeneralWeldParamWrp(engine, data);

            Assert.Null(wrp.WeldedMemberEdge);
            Assert.Null(wrp.WeldedPlateEdge);
            Assert.Null(wrp.WeldedMemberSurface);
            Assert.Null(wrp.WeldedPlateSurface);

            Assert.Equal(new[] { "Members[1]", "Plates[2]", "Members[3]", "Plates[4]" }, engine.Asked);
        }
    }
}
