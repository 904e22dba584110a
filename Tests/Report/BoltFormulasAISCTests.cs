using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Formulas.AISC;
using Xunit;

namespace Tests.Report
{
    public class BoltFormulasAISCTests
    {
        private static readonly FormulaTestUnits S = new FormulaTestUnits();

        private static IBoltFormulasGeneratorAISC Of(bool lrfd) => lrfd ? new BoltFormulasLRFD(S, S) : new BoltFormulasASD(S, S);

        // tension: LRFD shows phi Rn with phi, ASD Rn / Omega with Omega; fire adds k_b,theta to both;
        // a unity check of exactly 1 still passes (resistance \ge force)
        [Theory]
        [InlineData(true, @"\phi R_n = \phi \cdot F_{nt} \cdot A_b \cdot k_{b,\theta}= [90]", @"\phi = [0.75]")]
        [InlineData(false, @"\frac{R_n}{\Omega} = \frac{F_{nt} \space \cdot \space A_b}{\Omega} \space \cdot \space k_{b,\theta}= [90]", @"\Omega = [2]")]
        public void TensionShowsTheFactorOfTheDesignMethod(bool lrfd, string equation, string factor)
        {
            var bolt = new BoltCheckResData { BoltTensionResistance = 90, BoltTensionForce = 90, UnityCheckTension = 1, PhiBoltTensionShear = 0.75, OmegaTensileShear = 2, FireDesign = true, kbTheta = 0.4 };

            string html = Of(lrfd).GetBoltTensileResistanceFormula(bolt, S);

            Assert.Contains(equation + @" \ge F_t = [90]", html);
            Assert.Contains(factor, html);
            Assert.Contains(@"k_{b,\theta} = [0.4]", html);
        }

        // a bolt in bending bears with F_y on the projected area, which the writer works out:
        // A_pb = d t = 20 * 10 = 200
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void BoltInBendingBearsOnTheProjectedArea(bool lrfd)
        {
            var bolt = new BoltCheckResData { IsBoltInBending = true, ConnectorDiameter = 20, BearingPlateThickness = 10, BearingPlateFy = 355, BearingCoeff = 1.8 };

            string html = Of(lrfd).GetBoltBearingResistanceFormula(bolt, S);

            Assert.Contains(@"[1.8] \cdot F_y \cdot A_{pb}", html);
            Assert.Contains(@"A_{pb} = d \cdot t =  [200]", html);
            Assert.Contains(@"F_y = [355]", html);
            if (lrfd)
                Assert.Contains("({Bearing_strength_Rn_}, {BearingStrengthInBendingWhenLoadedInCommonDirection})", html);
        }
    }
}
