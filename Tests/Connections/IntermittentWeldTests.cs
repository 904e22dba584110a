using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Param;
using Xunit;

namespace Tests.Connections
{
    public class IntermittentWeldTests
    {
        // the weld always reports the intermittent flag on top of its own type, and its runs, gaps and end offsets
        // come from the weld settings that made it (none: a continuous, untrimmed weld)
        [Fact]
        public void IntermittentWeldTakesItsRunsFromItsSettingsAndIsFlagged()
        {
            var weld = new IntermittentWeld(null, null);
            ((Weld)weld).WeldType = WeldTypeCode.Fillet;

            Assert.Equal(WeldTypeCode.Fillet | WeldTypeCode.IntermittentWeld, weld.WeldType);
            Assert.Equal((0.0, 0.0, 0.0, 0.0), (weld.BeginOffset, weld.EndOffset, weld.WeldLength, weld.GapLength));

            weld.Parameters = new WeldDataParam { BeginOffset = 0.01, EndOffset = 0.02, IntermittentLength = 0.05, IntermittentGap = 0.03 };
            Assert.Equal((0.01, 0.02, 0.05, 0.03), (weld.BeginOffset, weld.EndOffset, weld.WeldLength, weld.GapLength));
        }
    }
}
