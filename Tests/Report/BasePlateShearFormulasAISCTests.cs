using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Formulas.AISC;
using Xunit;

namespace Tests.Report
{
    public class BasePlateShearFormulasAISCTests
    {
        private static readonly FormulaTestUnits S = new FormulaTestUnits();

        // friction shear of a base plate: LRFD phi_c mu C, ASD mu C / Omega_c, against V; a unity
        // check of exactly 1 still passes, above 1 the relation turns round
        [Theory]
        [InlineData(true, @"\phi_c V_r = \phi_c \cdot \mu \cdot C = [22]", @"\phi_c = [0.75]")]
        [InlineData(false, @"\frac{V_r}{\Omega_c} = \frac{\mu \cdot C}{\Omega_c} = [22]", @"\Omega_c = [2.5]")]
        public void FrictionResistanceFacesTheShearForce(bool lrfd, string resistance, string factor)
        {
            var plate = new BasePlateShearCheckResData { Vr = 22, V = 22, UnityCheck = 1, PhiC = 0.75, OmegaC = 2.5, FrictionCoefficient = 0.55, Nsd = 100 };
            IBasePlateShearFormulasGeneratorAISC writer = lrfd ? new BasePlateShearFormulasLRFD(S) : new BasePlateShearFormulasASD(S);

            string passing = writer.GetBasePlateShearResistanceFormula(plate, S);
            plate.UnityCheck = 1.01;
            string failing = writer.GetBasePlateShearResistanceFormula(plate, S);

            Assert.Contains(resistance + @" \ge V = [22]", passing);
            Assert.Contains(resistance + @" \lt V = [22]", failing);
            Assert.Contains(factor, passing);
            Assert.Contains(@"\mu = [0.55]", passing);
            Assert.Contains("C = [100]", passing);
        }
    }
}
