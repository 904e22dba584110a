using CI.Common;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.SteelChecks
{
    public class ProfRectangularClassEN1993Tests
    {
        private static int Classify(double width, double height, double n, out bool tensionOnly)
        {
            var css = new CrossSection(1, "FL");
            css.Components.Items.Add(new CssComponent(new Rectangle2D(width, height, true), null));
            var classifier = new ProfRectangularClassEN1993();
            classifier.Initialization(new InternalForce(n, 0, 0, 0, 0, 0), css, 235e6, false);
            tensionOnly = classifier.GetProfileClassificationCalculationData()[0].TensionOnly;
            return classifier.GetProfileClassification();
        }

        // a flat bar is one outstand part of ratio long side / short side, EN 1993-1-1 Table 5.2 in
        // compression, S235 (eps 1): 9, 10, 14; a bar in tension only is class 1
        [Fact]
        public void FlatBarClassFollowsLongOverShortSideInCompression()
        {
            // 0.2 / 0.025 = 8 <= 9: class 1
            Assert.Equal(1, Classify(0.2, 0.025, -100e3, out _));
            // standing on end the ratio is the same: 0.19 / 0.02 = 9.5, class 2
            Assert.Equal(2, Classify(0.02, 0.19, -100e3, out _));
            // 0.2 / 0.016 = 12.5 <= 14: class 3
            Assert.Equal(3, Classify(0.2, 0.016, -100e3, out _));
            // 0.2 / 0.01 = 20 > 14: class 4
            Assert.Equal(4, Classify(0.2, 0.01, -100e3, out bool compressed));
            Assert.False(compressed);
            // the same slender bar pulled
            Assert.Equal(1, Classify(0.2, 0.01, 100e3, out bool pulled));
            Assert.True(pulled);
        }
    }
}
