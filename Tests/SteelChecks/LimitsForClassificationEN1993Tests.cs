using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.SteelChecks
{
    public class LimitsForClassificationEN1993Tests
    {
        // EN 1993-1-1 Table 5.2, internal part, stresses compression positive as the classifiers pass
        // them, fy in Pa, eps = sqrt(235 MPa / fy)
        [Fact]
        public void InternalPartLimitsAreThoseOfTable52()
        {
            // pure compression: alpha 1, psi 1: 396/(13-1) = 33, 456/12 = 38, 42/(0.67+0.33) = 42
            var compressed = LimitsForClassificationEN1993.GetLimitForInternalPart(100, 100, 1.0, 235e6, false);
            Assert.Equal(33.0, compressed.Class1Limit, 9);
            Assert.Equal(38.0, compressed.Class2Limit, 9);
            Assert.Equal(42.0, compressed.Class3Limit, 9);

            // more tension than compression (S355, eps = sqrt(235/355) = 0.8136): edges 50 and -100,
            // alpha = 50/150 = 1/3, psi = -2: 36/alpha = 108, 41.5/alpha = 124.5,
            // 62 (1 - psi) sqrt(-psi) = 186 sqrt(2) = 263.04
            double eps = System.Math.Sqrt(235.0 / 355.0);
            var bent = LimitsForClassificationEN1993.GetLimitForInternalPart(50, -100, 1.0 / 3.0, 355e6, false);
            Assert.Equal(108.0 * eps, bent.Class1Limit, 9);
            Assert.Equal(124.5 * eps, bent.Class2Limit, 9);
            Assert.Equal(186.0 * System.Math.Sqrt(2.0) * eps, bent.Class3Limit, 9);
        }

        // tension only (alpha 0; one edge at zero, the other in tension) takes the class 3 limit for
        // all classes (psi 0: 42/0.67 = 62.687); fire design scales eps by 0.85 (EN 1993-1-2 4.2.2)
        [Fact]
        public void TensionOnlyTakesTheClass3LimitAndFireScalesEpsilon()
        {
            var tension = LimitsForClassificationEN1993.GetLimitForInternalPart(0, -100, 0.0, 235e6, false);
            Assert.Equal(42.0 / 0.67, tension.Class3Limit, 9);
            Assert.Equal(tension.Class3Limit, tension.Class1Limit);
            Assert.Equal(tension.Class3Limit, tension.Class2Limit);

            var fire = LimitsForClassificationEN1993.GetLimitForInternalPart(100, 100, 1.0, 235e6, true);
            Assert.Equal(0.85 * 33.0, fire.Class1Limit, 9);
            Assert.Equal(0.85 * 42.0, fire.Class3Limit, 9);
        }

        // EN 1993-1-5 4.4: internal part rho = (lambda - 0.055 (3 + psi)) / lambda^2 above
        // lambda0 = 0.5 + sqrt(0.085 - 0.055 psi); Table 4.1 splits beff
        [Fact]
        public void InternalPartEffectiveWidthFollowsEN1993_1_5()
        {
            // psi 1: lambda0 = 0.673, so 0.6 keeps rho 1; lambda 1: rho = 1 - 0.22 = 0.78
            Assert.Equal(1.0, LimitsForClassificationEN1993.CalcReductionFactorInternalPart(0.6, 1.0));
            Assert.Equal(0.78, LimitsForClassificationEN1993.CalcReductionFactorInternalPart(1.0, 1.0), 12);

            double beff = 0, be1 = 0, be2 = 0;
            // psi 1: beff = 0.78 * 200 = 156, halves of 78
            LimitsForClassificationEN1993.CalcEffectiveWidthInternalPart(200, 0.78, 1.0, ref beff, ref be1, ref be2);
            Assert.Equal(156.0, beff, 9);
            Assert.Equal(78.0, be1, 9);
            Assert.Equal(78.0, be2, 9);

            // psi 0.5: be1 = 2/(5 - 0.5) beff = 69.333, be2 = 86.667
            LimitsForClassificationEN1993.CalcEffectiveWidthInternalPart(200, 0.78, 0.5, ref beff, ref be1, ref be2);
            Assert.Equal(156.0 / 2.25, be1, 9);
            Assert.Equal(156.0 - 156.0 / 2.25, be2, 9);

            // psi -1: only the compressed b/(1-psi) = 100 counts: beff = 78, be1 = 0.4 beff = 31.2
            LimitsForClassificationEN1993.CalcEffectiveWidthInternalPart(200, 0.78, -1.0, ref beff, ref be1, ref be2);
            Assert.Equal(78.0, beff, 9);
            Assert.Equal(31.2, be1, 9);
            Assert.Equal(46.8, be2, 9);
        }
    }
}
