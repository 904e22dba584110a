using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Formulas.AISC;
using SyneLin;
using SyneLin.Connections.Data;
using SyneLin.WsBase;
using Xunit;

namespace Tests.Report
{
    public class WeldFormulasAISCTests
    {
        private static readonly FormulaTestUnits S = new FormulaTestUnits();

        // weld check: LRFD phi Rn with phi, ASD Rn / Omega with Omega; fire adds k_w,theta; a fillet
        // weld cites AISC J2 (F) and notes the HSS welds; a failing check (UC 1.2) shows resistance < force
        [Theory]
        [InlineData(true, @"\phi R_n = \phi \cdot F_{nw} \cdot A_{we} \cdot k_{w,\theta}= [50] \lt F_n = [60]", @"\phi = [0.75]")]
        [InlineData(false, @"\frac{R_n}{\Omega} = \frac{F_{nw} \cdot A_{we}}{\Omega} \cdot k_{w,\theta}= [50] \lt F_n = [60]", @"\Omega = [2]")]
        public void WeldCheckShowsTheFactorOfTheDesignMethod(bool lrfd, string equation, string factor)
        {
            var weld = new WeldCheckResData { WeldResistance = 50, Fn = 60, UnityCheckWeld = 1.2, PhiW = 0.75, OmegaW = 2, FireDesign = true, kwTheta = 0.3 };
            IWeldFormulasGeneratorAISC formulas = lrfd ? new WeldFormulasLRFD(S, S) : new WeldFormulasASD(S, S);

            string html = formulas.GetWeldResistanceFormula(weld, S);

            Assert.Contains("WeldCheck <span class=\"code-reference\">({IdeaWeldFormulaASD_F})", html);
            Assert.Contains(equation, html);
            Assert.Contains(factor, html);
            Assert.Contains(@"k_{w,\theta} = [0.3]", html);
            Assert.Contains("HssWelds", html);
        }

        // a PJP weld cites AISC J2 table (J) in both checks, has no HSS note and its base metal area is
        // A_we itself; other welds cite J2 (F) and J4 (E) and take A_BM = A_we sqrt 2
        [Theory]
        [InlineData(WeldTypeCode.PartialPenetration, "IdeaWeldFormulaASD_J", "IdeaWeldFormulaASD_J", @"A_{BM} = A_{we}\)")]
        [InlineData(WeldTypeCode.Fillet, "IdeaWeldFormulaASD_F", "IdeaWeldFormulaASD_E", @"A_{BM} = A_{we} \cdot \sqrt{2}\)")]
        public void PartialPenetrationWeldCitesItsOwnClauseAndTakesTheThroatAsBaseMetal(WeldTypeCode type, string weldClause, string baseMetalClause, string area)
        {
            var weld = new WeldCheckResData { WeldType2 = type };
            var formulas = new WeldFormulasLRFD(S, S);

            string weldHtml = formulas.GetWeldResistanceFormula(weld, S);
            string baseMetalHtml = formulas.GetBaseMetalResistanceFormula(weld, S);

            Assert.Contains("({" + weldClause + "})", weldHtml);
            Assert.Equal(type == WeldTypeCode.Fillet, weldHtml.Contains("HssWelds"));
            Assert.Contains("({" + baseMetalClause + "})", baseMetalHtml);
            Assert.Contains(area, baseMetalHtml);
        }

        // with the directional strength increase F_nw = 0.6 F_EXX (1 + 0.5 sin^1.5 theta) is shown
        // with theta, and the HSS note is left out
        [Fact]
        public void DirectionalStrengthIncreaseShowsTheAngle()
        {
            var weld = new WeldCheckResData { UseDirectionalStrengthIncrease = true, ThetaWeld = 90 };

            string html = new WeldFormulasASD(S, S).GetWeldResistanceFormula(weld, S);

            Assert.Contains(@"F_{nw} = [0.6] \cdot F_{EXX} \cdot (1 +[0.5] \cdot sin^{[1.5]} \theta)", html);
            Assert.Contains(@"\theta = [90]", html);
            Assert.DoesNotContain("HssWelds", html);
        }

        // in the calculation-details mode the weld check lists its stresses: tau_perp is Tauy,
        // tau_parallel is Taux
        [Fact]
        public void CalculationDetailsModeListsTheWeldStresses()
        {
            var weld = new WeldCheckResData { SigmaPerpendicular = 1, Tauy = 2, Taux = 3 };
            Assert.DoesNotContain(@"\sigma_{\perp}", new WeldFormulasLRFD(S, S).GetWeldResistanceFormula(weld, S));

            SharedAppData.AppUserMode = AppUserModeType.ShowCalcDetails;
            try
            {
                string html = new WeldFormulasLRFD(S, S).GetWeldResistanceFormula(weld, S);
                Assert.Contains(@"\sigma_{\perp} =  [1]", html);
                Assert.Contains(@"\tau_{\perp} =  [2]", html);
                Assert.Contains(@"\tau_{\parallel} =  [3]", html);
            }
            finally { SharedAppData.AppUserMode = 0; }
        }
    }
}
