using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Formulas.AISC;
using Xunit;

namespace Tests.Report
{
    public class ShearLugFormulasGeneratorLRFDTests
    {
        private static readonly FormulaTestUnits S = new FormulaTestUnits();

        // shear lug bearing (AISC DG1 / ACI 349): phi Pbr = phi 1.3 f'c A1 + phi Kc (Ny - Pa); the
        // anchor term is written only while the anchors' yield Ny exceeds the axial load Pa,
        // otherwise a note says the tension anchors are left out
        [Fact]
        public void BearingAddsTheAnchorTermOnlyWhenAnchorsYieldAboveTheLoad()
        {
            var lug = new BasePlateShearCheckResData { Pbr = 120, ShearLugForce = 80, UnityCheckBearingCapacity = 0.67, Ny = 50, Pa = 20 };
            var writer = new ShearLugFormulasGeneratorLRFD(S);

            string withAnchors = writer.GetBearingCapacityFormula(lug, S);
            lug.Pa = 50;
            string without = writer.GetBearingCapacityFormula(lug, S);

            Assert.Contains(@"\phi_c P_{br} = \phi \cdot [1.3] \cdot f_c&#39; \cdot A_1 + \phi \cdot K_c \cdot (N_y - P_a) = [120] \ge V = [80]", withAnchors);
            Assert.DoesNotContain("EffectOfTensionAnchorsNotConsidered", withAnchors);
            Assert.Contains(@"\cdot A_1 = [120]", without);
            Assert.Contains("<p class=\"note\">EffectOfTensionAnchorsNotConsidered</p>", without);
        }
    }
}
