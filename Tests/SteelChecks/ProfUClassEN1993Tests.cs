using CI.Common;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.SteelChecks
{
    public class ProfUClassEN1993Tests
    {
        private static ProfUClassEN1993 Classify(double width, InternalForce forces)
        {
            var css = new CrossSection(1, "U");
            css.Components.Items.Add(new CssComponent(new CssSteelChannel { Depth = 0.2, Width = width, Tf = 0.011, Tw = 0.0042, Rw = 0.013 }, null));
            var classifier = new ProfUClassEN1993();
            classifier.Initialization(forces, css, 235e6, false);
            return classifier;
        }

        // channel 200 deep (tf 11, tw 4.2, r 13), S235, EN 1993-1-1 Table 5.2: web c/t =
        // (200 - 22 - 26) / 4.2 = 36.19. In compression the whole web is compressed (alpha 1):
        // 33 < 36.19 <= 38, class 2; flanges (80 - 4.2 - 13) / 11 = 5.71, class 1.
        // Bent by My > 0 (flanges 160 wide: c/t = 12.98): the web has alpha 0.5 (limit 72, class 1),
        // the compressed top flange is class 3 (10 < 12.98 <= 14), the bottom one in tension only
        [Fact]
        public void ChannelIsClassedByItsCompressedParts()
        {
            var compressed = Classify(0.08, new InternalForce(-100e3, 0, 0, 0, 0, 0));
            var data = compressed.GetProfileClassificationCalculationData();
            Assert.Equal(0.152 / 0.0042, data[0].Ratio, 9);
            Assert.Equal(1, data[0].Alpha, 9);
            Assert.Equal(33, data[0].Class1Limit, 9);
            Assert.Equal(2, data[0].Classification);
            Assert.Equal(1, data[1].Classification);
            Assert.Equal(2, compressed.GetProfileClassification());

            var bent = Classify(0.16, new InternalForce(0, 0, 0, 0, 30e3, 0));
            data = bent.GetProfileClassificationCalculationData();
            Assert.Equal(0.5, data[0].Alpha, 9);
            Assert.Equal(72, data[0].Class1Limit, 9);
            Assert.Equal(0.1428 / 0.011, data[1].Ratio, 9);
            Assert.Equal(1, data[1].Alpha, 9);
            Assert.Equal(3, data[1].Classification);
            Assert.True(data[2].TensionOnly);
            Assert.Equal(3, bent.GetProfileClassification());
        }
    }
}
