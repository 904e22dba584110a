using CI.Common;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.SteelChecks
{
    public class ProfBox2LClassEN1993Tests
    {
        // box of two angles 100 x 120 x 2.5 (r 8), S235, in compression, EN 1993-1-1 Table 5.2
        // sheet 1 (both legs internal parts, wholly compressed: alpha 1, psi 1, limits 33, 38, 42):
        // leg a (Depth) c/t = (100 - 8) / 2.5 = 36.8, class 2; leg b (Width) (120 - 8) / 2.5 = 44.8,
        // class 4
        [Fact]
        public void CompressedBoxOfTwoAnglesIsClassedByBothLegs()
        {
            var css = new CrossSection();
            for (int i = 0; i < 2; i++)
            {
                css.Components.Items.Add(new CssComponent(new CssSteelAngle { Depth = 0.1, Width = 0.12, Thickness = 0.0025, Rw = 0.008 }, null));
            }

            var classifier = new ProfBox2LClassEN1993();
            classifier.Initialization(new InternalForce(-100e3, 0, 0, 0, 0, 0), css, 235e6, false);
            var data = classifier.GetProfileClassificationCalculationData();

            Assert.Equal(36.8, data[0].Ratio, 9);
            Assert.Equal((1.0, 1.0), (data[0].Alpha, data[0].Psi));
            Assert.Equal((33.0, 38.0, 42.0), (data[0].Class1Limit, data[0].Class2Limit, data[0].Class3Limit));
            Assert.Equal(2, data[0].Classification);
            Assert.Equal(44.8, data[1].Ratio, 9);
            Assert.Equal(1, data[1].Alpha, 9);
            Assert.Equal(4, data[1].Classification);
            Assert.Equal(4, classifier.GetProfileClassification());
        }
    }
}
