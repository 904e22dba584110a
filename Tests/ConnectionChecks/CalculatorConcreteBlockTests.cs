using SyneLin.ConnectionCalculator;
using Xunit;

namespace Tests.ConnectionChecks
{
    public class CalculatorConcreteBlockTests
    {
        // EN 1993-1-8 6.2.5: fjd = alpha_cc beta_j k_j fck / gamma_c and the additional bearing width
        // c = t sqrt(fy / (3 fjd gamma_M0))
        [Fact]
        public void BearingStrengthAndAdditionalBearingWidthOfTheBasePlate()
        {
            // 1 * 0.67 * 2 * 30 / 1.5 = 26.8 MPa
            double fjd = CalculatorConcreteBlock.ConcreteBlockCompressiveResistance(1.0, 0.67, 2.0, 30.0, 1.5);
            Assert.Equal(26.8, fjd, 9);

            // 20 * sqrt(235 / 80.4) = 34.1929 mm
            Assert.Equal(34.1929, CalculatorConcreteBlock.AdditionalBearingWidth(20.0, 235.0, fjd, 1.0), 4);
            // no real root (negative bearing strength): no extra width
            Assert.Equal(0.0, CalculatorConcreteBlock.AdditionalBearingWidth(20.0, 235.0, -1.0, 1.0));
        }

        // k_j = sqrt(A_c1 / A_c0), at most 3; no loaded area gives NaN
        [Fact]
        public void ConcentrationFactorIsCappedAtThree()
        {
            Assert.Equal(2.0, CalculatorConcreteBlock.ConcentrationFactor(0.04, 0.16), 12);
            Assert.Equal(3.0, CalculatorConcreteBlock.ConcentrationFactor(1.0, 16.0));
            Assert.True(double.IsNaN(CalculatorConcreteBlock.ConcentrationFactor(0.0, 1.0)));
        }
    }
}
