using CI.Common;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.SteelChecks
{
    public class ProfBox4LClassEN1993Tests
    {
        private static ProfBox4LClassEN1993 Classify(InternalForce forces)
        {
            var css = new CrossSection();
            for (int i = 0; i < 4; i++)
            {
                css.Components.Items.Add(new CssComponent(new CssSteelAngle { Depth = 0.12, Width = 0.101, Thickness = 0.005, Rw = 0.006 }, null));
            }

            var classifier = new ProfBox4LClassEN1993();
            classifier.Initialization(forces, css, 235e6, false);
            return classifier;
        }

        // box of four angles 120 x 101 x 5 (r 6), S235, EN 1993-1-1 Table 5.2, sheet 1: the upright
        // sides join two 120 legs, c/t = (240 - 10 - 12) / 5 = 43.6, the horizontal ones two 101
        // legs, c/t = 2 (101 - 5 - 6) / 5 = 36.
        // In compression all four are wholly compressed (33, 38, 42): sides class 4, top and bottom
        // class 2. Bent by My > 0: the sides have psi = -1 and alpha 0.5 (36 / 0.5 = 72, 41.5 / 0.5
        // = 83, 62 (1 - psi) sqrt(-psi) = 124): class 1; the top (+Depth) is wholly compressed,
        // class 2; the bottom is in tension only
        [Fact]
        public void BoxOfFourAnglesIsClassedSideBySide()
        {
            var compressed = Classify(new InternalForce(-300e3, 0, 0, 0, 0, 0));
            var data = compressed.GetProfileClassificationCalculationData();
            Assert.Equal(4, data.Count);
            Assert.Equal(43.6, data[0].Ratio, 9);
            Assert.Equal(36, data[2].Ratio, 9);
            Assert.Equal((33.0, 38.0, 42.0), (data[0].Class1Limit, data[0].Class2Limit, data[0].Class3Limit));
            Assert.Equal(new[] { 4, 4, 2, 2 }, new[] { data[0].Classification, data[1].Classification, data[2].Classification, data[3].Classification });
            Assert.Equal(4, compressed.GetProfileClassification());

            var bent = Classify(new InternalForce(0, 0, 0, 0, 20e3, 0));
            data = bent.GetProfileClassificationCalculationData();
            Assert.Equal(-1, data[0].Psi, 9);
            Assert.Equal(0.5, data[0].Alpha, 9);
            Assert.Equal(72, data[0].Class1Limit, 9);
            Assert.Equal(124, data[0].Class3Limit, 9);
            Assert.Equal((1, 1), (data[0].Classification, data[1].Classification));
            Assert.Equal(1, data[2].Alpha, 9);
            Assert.Equal(2, data[2].Classification);
            Assert.True(data[3].TensionOnly);
            Assert.Equal(2, bent.GetProfileClassification());
        }
    }
}
