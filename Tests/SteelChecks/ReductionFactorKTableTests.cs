using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.SteelChecks
{
    public class ReductionFactorKTableTests
    {
        // EN 1993-1-2 Table 3.1 by temperature in kelvin, linear between rows
        [Fact]
        public void ReductionFactorsAreInterpolatedBetweenTableRows()
        {
            // 550 C lies halfway between 500 C (0.78, 0.36, 0.60) and 600 C (0.47, 0.18, 0.31)
            var k = ReductionFactorKTable.GetReductionCoefficient(823.15);
            Assert.Equal(0.625, k.Kyfi, 9);
            Assert.Equal(0.27, k.Kpfi, 9);
            Assert.Equal(0.455, k.KEfi, 9);

            // on a row: 300 C gives (1.00, 0.613, 0.80)
            var row = ReductionFactorKTable.GetReductionCoefficient(573.15);
            Assert.Equal(0.613, row.Kpfi, 9);
            Assert.Equal(0.80, row.KEfi, 9);
        }

        // the 1000 C row (0.04, 0.025, 0.045) lies between 900 C and 1100 C (0.02, 0.0125, 0.0225)
        [Fact]
        public void TheThousandDegreeRowHasItsOwnFactors()
        {
            var k = ReductionFactorKTable.GetReductionCoefficient(1273.15);
            Assert.Equal(0.04, k.Kyfi, 9);
            Assert.Equal(0.025, k.Kpfi, 9);
            Assert.Equal(0.045, k.KEfi, 9);
        }

        // below 20 C nothing is reduced; above 1200 C everything is lost
        [Fact]
        public void TemperaturesOutsideTheTableClampToNoneOrFullLoss()
        {
            var cold = ReductionFactorKTable.GetReductionCoefficient(250.0);
            Assert.Equal(1.0, cold.Kyfi);
            Assert.Equal(1.0, cold.KEfi);

            var hot = ReductionFactorKTable.GetReductionCoefficient(1600.0);
            Assert.Equal(0.0, hot.Kyfi);
            Assert.Equal(0.0, hot.Kpfi);
        }
    }
}
