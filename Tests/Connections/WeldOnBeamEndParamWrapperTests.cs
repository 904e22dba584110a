using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Param;
using Xunit;

namespace Tests.Connections
{
    public class WeldOnBeamEndParamWrapperTests
    {
        // seen from the other member end a start-seam fillet is an end-seam fillet and back; other types pass through;
        // a type set through the wrapper is stored on the weld as given
        [Fact]
        public void StartAndEndSeamFilletsSwapSeenFromTheOtherEnd()
        {
            var weld = new WeldDataParam();
            var mirrored = new WeldOnBeamEndParamWrapper(weld);

            weld.SetWeldType(WeldTypeCode.wcStartSeamFillet);
            Assert.Equal(WeldTypeCode.wcEndSeamFillet, mirrored.WeldType);

            weld.SetWeldType(WeldTypeCode.wcEndSeamFillet);
            Assert.Equal(WeldTypeCode.wcStartSeamFillet, mirrored.WeldType);

            weld.SetWeldType(WeldTypeCode.Fillet);
            Assert.Equal(WeldTypeCode.Fillet, mirrored.WeldType);

            mirrored.SetWeldType(WeldTypeCode.wcStartSeamFillet);
            Assert.Equal(WeldTypeCode.wcStartSeamFillet, weld.WeldType);
        }
    }
}
