using App.Singletons;
using Xunit;

namespace Tests.Units
{
    public class UnitExtensionsTests
    {
        // metres back to millimetres (x 1000), psi to kPa (1 psi = 6.89475728 kPa) and angles
        // (180 degrees = pi radians) both ways
        [Fact]
        public void LengthsPressuresAndAnglesConvertByTheirFactors()
        {
            Assert.Equal(250.0, 0.25.ToMillimetres(), 9);
            Assert.Equal(689.475728, 100.0.PsiToKilopascals(), 9);
            Assert.Equal(System.Math.PI / 4.0, 45.0.DegreesToRadians(), 12);
            Assert.Equal(90.0, (System.Math.PI / 2.0).RadiansToDegrees(), 12);
        }

        // one pound-force is 4.4482216 newtons, and a slope of 100 percent rises as much as it
        // runs, so its angle is the arctangent of 1 (pi / 4 radians)
        [Fact]
        public void PoundForceAndSlopePercentConvertToNewtonsAndRadians()
        {
            Assert.Equal(4.4482216, 1.0.PoundForceToNewtons(), 9);
            Assert.Equal(System.Math.PI / 4.0, 100.0.SlopePercentToRadians(), 12);
        }
    }
}
