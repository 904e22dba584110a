using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Formulas.AISC;
using Xunit;

namespace Tests.Report
{
    public class ConcreteBlockFormulasAISCTests
    {
        private static readonly FormulaTestUnits S = new FormulaTestUnits();

        // LRFD compares phi_c f_p,max, ASD f_p,max / Omega_c with the average stress, each under its
        // clause; with no bearing area (A1 = 0) only the header and the note are written
        [Theory]
        [InlineData(true, "AISC_ConcreteBlock_Resistance", @"\phi_c f_{p,max} = [20] \ge \sigma = [8]", @"\phi_c = [0.65]")]
        [InlineData(false, "Concrete_block_compr", @"\frac{f_{p,max}}{\Omega_c} = [20] \ge \sigma = [8]", @"\Omega_c = [2.31]")]
        public void BlockCheckShowsTheFactorOfTheDesignMethodUnlessNothingBears(bool lrfd, string clause, string equation, string factor)
        {
            var block = new ConcreteBlockCheckResData { Aeff = 0.04, CrtBearingStrength = 20, AverageStress = 8, UnityCheckStress = 0.4, PhiCrt = 0.65, OmegaCrt = 2.31 };
            IConcreteBlockFormulasGeneratorAISC formulas = lrfd ? new ConcreteBlockFormulasLRFD(S) : new ConcreteBlockFormulasASD(S);

            string html = formulas.GetConcreteBlockCompressiveResistanceFormula(block, S);
            Assert.Contains("({" + clause + "})", html);
            Assert.Contains(equation, html);
            Assert.Contains(factor, html);

            block.Aeff = 0;
            html = formulas.GetConcreteBlockCompressiveResistanceFormula(block, S);
            Assert.Contains("CrtCheckFailSupportArea", html);
            Assert.DoesNotContain("equation", html);
        }
    }
}
