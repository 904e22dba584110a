using System.IO;
using System.Runtime.Serialization;
using SyneLin.WsLibCssService.Grcs;
using Xunit;

namespace Tests.Frame
{
    public class SetupDataTests
    {
        private static T RoundTrip<T>(T value)
        {
            var s = new DataContractSerializer(typeof(T));
            using (var ms = new MemoryStream())
            {
                s.WriteObject(ms, value);
                ms.Position = 0;
                return (T)s.ReadObject(ms);
            }
        }

        // the drawing settings of the reinforcement editors are stored and read back as set,
        // the member editor's settings with those it inherits, values off their defaults included
        [Fact]
        public void EditorSettingsSurviveStorage()
        {
            var m = RoundTrip(new MemberReinforcementSetupData
            {
                ActualTypeIdent = TypeIdent.grEdge,
                TabIndex = 2,
                DrawReinforcement = false,
                DrawCoverLine = false,
                CssDimLines = false,
                DetailedStirrupPicture = false,
                AllEdgesCover = true,
                LabelBarsInReinfSection = true,
                CodeStrutAngleOptimalization = true,
            });
            Assert.Equal(2, m.TabIndex);
            Assert.False(m.DrawReinforcement);
            Assert.False(m.DrawCoverLine);
            Assert.False(m.CssDimLines);
            Assert.False(m.DetailedStirrupPicture);
            Assert.True(m.AllEdgesCover);
            Assert.True(m.LabelBarsInReinfSection);
            Assert.True(m.CodeStrutAngleOptimalization);

            var c = RoundTrip(new CoversSetupData { AllEdgesCover = false, LabelEdges = false, DrawReinforcement = true, DrawCoverLine = true });
            Assert.False(c.AllEdgesCover);
            Assert.False(c.LabelEdges);
            Assert.True(c.DrawReinforcement);
            Assert.True(c.DrawCoverLine);
        }
    }
}
