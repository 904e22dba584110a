using System;
using CI.Common;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Service.Steel.Calculations;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.DataModel
{
    public class ShearCheckEN1993Tests
    {
        private static ShearCheckEN1993 Check(double t, double fy, double qy)
        {
            var css = new CrossSection(1, "FL") { CrossSectionType = CrossSectionType.Generic };
            css.Components.Items.Add(new CssComponent(new Rectangle2D(t, 0.2, true), null));
            var c = new ShearCheckEN1993 { ReductionFactorFromTorsion = 1 };
            c.DoCheck(new BasicSteelCheckData { fy = fy, GammaM0 = 1.1 }, new InternalForce(0, qy, 0, 0, 0, 0), css, false, 1);
            return c;
        }

        // EN 1993-1-1 6.2.6 (2): Vpl,Rd = Av (fy / sqrt 3) / gammaM0, UC = |V| / Vpl,Rd; a shear
        // under 1 N is not checked (UC -1)
        [Fact]
        public void PlasticShearResistanceGivesUtilisation()
        {
            var c = Check(0.02, 235e6, -50e3);

            Assert.Equal(c.Avy * 235e6 / Math.Sqrt(3) / 1.1, c.VplRdy, 3);
            Assert.Equal(50e3 / c.VplRdy, c.UCy, 9);
            Assert.Equal(-1, c.UCz);
        }

        // EN 1993-1-1 6.2.6 (6): shear buckling when hw/tw > 72 eps / eta, eps = sqrt(235 / fy),
        // eta 1.2 up to S460 else 1.0 (EN 1993-1-5 5.1); a generic rectangle: long / short side
        [Theory]
        [InlineData(0.004, 235e6, false)] // 50 <= 72 / 1.2 = 60
        [InlineData(0.003, 235e6, true)] // 66.7 > 60
        [InlineData(0.004, 355e6, true)] // 50 > 72 * 0.8136 / 1.2 = 48.8
        [InlineData(0.005, 690e6, false)] // 40 <= 72 * 0.5836 / 1.0 = 42.0
        public void WebBucklingLimit(double t, double fy, bool buckles)
        {
            Assert.Equal(buckles, Check(t, fy, 0).ShearBucklingOccures);
        }

        // solid square, Wpl 2.5e-4, equal shear areas: separately WplY takes only rhoZ 0.2
        // (a 0.1: 2.25e-4) and WplZ only rhoY 0.6 (a 0.3: 1.75e-4); together a = 0.4: 1.5e-4
        [Fact]
        public void ReducedWplByMode()
        {
            var css = new CrossSection(1, "SQ");
            css.Components.Items.Add(new CssComponent(new Rectangle2D(0.1, 0.1, true), null));
            var c = new ShearCheckEN1993();

            c.CalcReducedWpl(css, 0.6, 0.2, ShearCheckEN1993.CalculationMode.SeparateCalculation);
            Assert.Equal(2.25e-4, c.WplYred, 9);
            Assert.Equal(1.75e-4, c.WplZred, 9);
            c.CalcReducedWpl(css, 0.6, 0.2, ShearCheckEN1993.CalculationMode.UseBothRhoTogether);
            Assert.Equal(1.5e-4, c.WplYred, 9);
        }
    }
}
