using PrideZa.Connections.Report.FormulaHelpers;
using Xunit;

namespace Tests.Report
{
    public class FireDesignFormulaHelperTests
    {
        // the report's fire adapting factor is k_theta * gamma_M / gamma_M,fi
        [Fact]
        public void AdaptingFactorIsReductionTimesTheRatioOfPartialFactors()
        {
            // 0.6 * 1.25 / 1.0 = 0.75
            Assert.Equal(0.75, FireDesignFormulaHelper.GetAdaptingFactorForFire(0.6, 1.25, 1.0), 12);
        }

        // a factor up to 1 divides the resistance for the EPS check and leaves the fire one as is; a
        // factor above 1 multiplies the fire resistance and leaves the EPS one as is
        [Fact]
        public void ResistanceIsScaledOnlyOnTheSideOfOneItsCheckTakes()
        {
            Assert.Equal(125.0, FireDesignFormulaHelper.GetResistanceForEPS(100.0, 0.8), 12);  // 100 / 0.8
            Assert.Equal(100.0, FireDesignFormulaHelper.GetResistanceForFire(100.0, 0.8));
            Assert.Equal(100.0, FireDesignFormulaHelper.GetResistanceForEPS(100.0, 1.2));
            Assert.Equal(120.0, FireDesignFormulaHelper.GetResistanceForFire(100.0, 1.2), 12); // 100 * 1.2
            // exactly 1: both unchanged
            Assert.Equal(100.0, FireDesignFormulaHelper.GetResistanceForEPS(100.0, 1.0));
            Assert.Equal(100.0, FireDesignFormulaHelper.GetResistanceForFire(100.0, 1.0));
        }
    }
}
