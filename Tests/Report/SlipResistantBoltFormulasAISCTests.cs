using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Formulas.AISC;
using Xunit;

namespace Tests.Report
{
    public class SlipResistantBoltFormulasAISCTests
    {
        private static readonly FormulaTestUnits S = new FormulaTestUnits();

        // AISC J3-5a: k_sc = 1 - 1.5 T_a / (D_u T_b n_b) in ASD, 1 - T_u / (D_u T_b n_b) in LRFD;
        // slip resistance phi Rn (phi) or Rn / Omega (Omega)
        [Theory]
        [InlineData(true, @"k_{sc} = 1 - \frac{F_t}{D_u \cdot T_b \cdot n_b}", @"\phi = [1]", "FtLFRD")]
        [InlineData(false, @"k_{sc} = 1 - \frac{[1.5]\cdot \space F_t}{D_u \space \cdot \space T_b \space \cdot \space n_b}", @"\Omega = [1.5]", "FtASD")]
        public void SlipCheckShowsTheTensionReductionOfTheDesignMethod(bool lrfd, string ksc, string factor, string force)
        {
            var bolt = new BoltCheckResData { BoltSlipRes_Phi = 1, OmegaSlipRes = 1.5, CoeffKsc = 0.66 };
            ISlipResistantBoltFormulasGeneratorAISC formulas = lrfd ? new SlipResistantBoltFormulasLRFD(S) : new SlipResistantBoltFormulasASD(S);

            string html = formulas.GetBoltShearResistanceFormula(bolt, S);

            Assert.Contains(ksc, html);
            Assert.Contains(factor, html);
            Assert.Contains(force, html);
            Assert.Contains(@"k_{sc} = [0.66]", html);
        }
    }
}
