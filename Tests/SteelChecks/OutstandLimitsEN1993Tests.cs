using System;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.SteelChecks
{
    public class OutstandLimitsEN1993Tests
    {
        // EN 1993-1-1 Table 5.2 sheet 2, compression positive, S235: tip compressed 100, root pulled
        // 50: alpha = 100 / 150, class 1 and 2 9 / alpha = 13.5, 10 / alpha = 15; class 3 21 sqrt(k),
        // with the greatest compression at the tip EN 1993-1-5 Table 4.2 (lower part):
        // psi -0.5, k = 0.57 + 0.105 + 0.0175 = 0.6925. Both ends compressed: 9, 10, 14
        [Fact]
        public void OutstandWithTipInCompressionTakesTheLimitsOfTable52()
        {
            var tip = LimitsForClassificationEN1993.GetLimitForOutstandPart(-50, 100, 2.0 / 3.0, 235e6, false);
            Assert.Equal(13.5, tip.Class1Limit, 9);
            Assert.Equal(15.0, tip.Class2Limit, 9);
            Assert.Equal(21 * Math.Sqrt(0.6925), tip.Class3Limit, 9);

            var compressed = LimitsForClassificationEN1993.GetLimitForOutstandPart(100, 100, 1.0, 235e6, false);
            Assert.Equal((9.0, 10.0, 14.0), (compressed.Class1Limit, compressed.Class2Limit, compressed.Class3Limit));
        }

        // EN 1993-1-5 Table 4.2, greatest compression at the support (upper part): psi 1: 0.43,
        // 0.5: 0.578 / 0.84, 0: 1.7, -0.5: 1.7 + 2.5 + 4.275 = 8.475, -1: 23.8
        [Fact]
        public void BucklingFactorWithCompressionAtTheSupportFollowsTable42()
        {
            Assert.Equal(0.43, LimitsForClassificationEN1993.CalcKsigmaOutstandPart(100, 100));
            Assert.Equal(0.578 / 0.84, LimitsForClassificationEN1993.CalcKsigmaOutstandPart(100, 50), 12);
            Assert.Equal(1.7, LimitsForClassificationEN1993.CalcKsigmaOutstandPart(100, 0));
            Assert.Equal(8.475, LimitsForClassificationEN1993.CalcKsigmaOutstandPart(100, -50), 12);
            Assert.Equal(23.8, LimitsForClassificationEN1993.CalcKsigmaOutstandPart(100, -100));
        }

        // EN 1993-1-5 4.4 (2): outstand rho = (lambda - 0.188) / lambda^2 above 0.748; Table 4.2:
        // with psi < 0 only the compressed c / (1 - psi) is effective. Linear stress 100 / -300:
        // compressed share 100 / 400 = 0.25
        [Fact]
        public void OutstandEffectiveWidthFollowsEN1993_1_5()
        {
            Assert.Equal(1.0, LimitsForClassificationEN1993.CalcReductionFactorOutstandPart(0.7, 1.0));
            Assert.Equal(0.812, LimitsForClassificationEN1993.CalcReductionFactorOutstandPart(1.0, 1.0), 12);

            Assert.Equal(81.2, LimitsForClassificationEN1993.CalcEffectiveWidthOustandPart(100, 0.812, 0.5), 9);
            Assert.Equal(40.6, LimitsForClassificationEN1993.CalcEffectiveWidthOustandPart(100, 0.812, -1.0), 9);

            Assert.Equal(0.25, LimitsForClassificationEN1993.GetLinearStressAlpha(100, -300), 12);
        }
    }
}
