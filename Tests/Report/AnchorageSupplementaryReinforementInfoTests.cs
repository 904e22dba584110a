using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.Connections.Report.FormulaHelpers;
using Xunit;

namespace Tests.Report
{
    public class AnchorageSupplementaryReinforementInfoTests
    {
        private static readonly FormulaTestUnits S = new FormulaTestUnits();

        private static string Info(ConeBreakoutCheckType type) => new AnchorageSupplementaryReinforementInfo("12", "7", "kN", type, S).GetInfoFormula(S);

        // the notice names the breakout forces the supplementary reinforcement must carry: tension N,
        // shear Q or both (tension first), each cited from its clause; no breakout check, no notice
        [Fact]
        public void NoticeNamesTheForcesOfTheBreakoutChecked()
        {
            string tension = Info(ConeBreakoutCheckType.Tension);
            string shear = Info(ConeBreakoutCheckType.Shear);
            string both = Info(ConeBreakoutCheckType.Both);

            Assert.Contains("SupReinforcementMsgPart1 12 kN SupReinforcementMsgPart2TensOnly OnlyCurrentLoadEffectConsidered", tension);
            Assert.Contains("{IdeaMrf5Shear_Tension}", tension);
            Assert.Contains("SupReinforcementMsgPart1 7 kN SupReinforcementMsgPart3 OnlyCurrentLoadEffectConsidered", shear);
            Assert.Contains("{IdeaMrf5Shear_Shear}", shear);
            Assert.DoesNotContain("Tension}", shear);
            Assert.Contains("SupReinforcementMsgPart1 12 kN SupReinforcementMsgPart2 7 kN SupReinforcementMsgPart3 OnlyCurrentLoadEffectConsidered", both);
            Assert.Contains("{IdeaMrf5Shear_Tension}; {IdeaMrf5Shear_Shear}", both);
            Assert.Equal(string.Empty, Info(ConeBreakoutCheckType.None));
        }
    }
}
