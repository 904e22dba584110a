using System;
using CI.Common;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.SteelChecks
{
    public class ProfBox2IClassEN1993Tests
    {
        // box of two I 300 x 150 (tw 7.1, r 15), S235: the outer flange outstand of the left I runs
        // from its root at x = -(75 + 3.55 + 15) mm to its tip at x = -150 mm; N and Mz put the root
        // in compression and the tip in an equal tension (EN 1993-1-1 Table 5.2, sheet 2, tip in
        // tension: alpha 0.5, class 1 limit 9 / (alpha sqrt(alpha)); class 3 limit 21 sqrt(k_sigma),
        // k_sigma 23.8 for psi = -1 with the greatest compression at the support, EN 1993-1-5 Table 4.2)
        [Fact]
        public void OutstandWithTipInTensionTakesTheLimitsOfATipInTension()
        {
            var css = new CrossSection();
            css.Components.Items.Add(new CssComponent(new CssSteelShapeIrec { Height = 0.3, Width = 0.15, FlangeThickness = 0.0107, WebThickness = 0.0071, Arc = 0.015 }, null));
            double root = 0.075 + 0.00355 + 0.015, tip = 0.15, c = 10e6;
            // stress -s + k |x| on the left side: -c at the root, +c at the tip
            double k = 2 * c / (tip - root), s = k * root + c;
            var forces = new InternalForce(-s * css.CssCharact.A, 0, 0, 0, 0, k * css.CssCharact.Iy);

            var classifier = new ProfBox2IClassEN1993();
            classifier.Initialization(forces, css, 235e6, false);
            var outstand = classifier.GetProfileClassificationCalculationData()[4];

            Assert.Equal(0.5, outstand.Alpha, 6);
            Assert.Equal(9 / (0.5 * Math.Sqrt(0.5)), outstand.Class1Limit, 6);
            Assert.Equal(21 * Math.Sqrt(23.8), outstand.Class3Limit, 6);
            Assert.True(outstand.F1 > 0 && outstand.F2 < 0);
        }
    }
}
