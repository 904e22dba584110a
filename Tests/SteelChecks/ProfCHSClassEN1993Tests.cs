using CI.Common;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.SteelChecks
{
    public class ProfCHSClassEN1993Tests
    {
        private static int Classify(double radius, double thickness, double n, double fy, out bool tensionOnly)
        {
            var css = new CrossSection(1, "CHS");
            css.Components.Items.Add(new CssComponent(new CssSteelCircularHollow { Radius = radius, Thickness = thickness }, null));
            var classifier = new ProfCHSClassEN1993();
            classifier.Initialization(new InternalForce(n, 0, 0, 0, 0, 0), css, fy, false);
            tensionOnly = classifier.GetProfileClassificationCalculationData()[0].TensionOnly;
            return classifier.GetProfileClassification();
        }

        // EN 1993-1-1 Table 5.2, tubes: d/t against 50, 70, 90 eps^2, eps^2 = 235 MPa / fy; a tube
        // in tension only is class 1
        [Fact]
        public void TubeClassFollowsDiameterOverThicknessInCompression()
        {
            // d/t = 0.1 / 0.005 = 20 <= 50: class 1
            Assert.Equal(1, Classify(0.05, 0.005, -100e3, 235e6, out _));
            // S355: eps^2 = 0.662, limits 33.1, 46.3, 59.6; d/t = 40: class 2
            Assert.Equal(2, Classify(0.05, 0.0025, -100e3, 355e6, out _));
            // d/t = 0.1 / 0.001 = 100 > 90: class 4
            Assert.Equal(4, Classify(0.05, 0.001, -100e3, 235e6, out bool compressed));
            Assert.False(compressed);
            // the same slender tube pulled: class 1, marked tension only
            Assert.Equal(1, Classify(0.05, 0.001, 100e3, 235e6, out bool pulled));
            Assert.True(pulled);
        }
    }
}
