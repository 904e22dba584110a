using CI.Common;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.SteelChecks
{
    public class ProfBox2UClassEN1993Tests
    {
        private static ProfBox2UClassEN1993 Classify(InternalForce forces)
        {
            var css = new CrossSection();
            for (int i = 0; i < 2; i++)
            {
                css.Components.Items.Add(new CssComponent(new CssSteelChannel { Depth = 0.2, Width = 0.1, Tf = 0.004, Tw = 0.0045, Rw = 0.012 }, null));
            }

            var classifier = new ProfBox2UClassEN1993();
            classifier.Initialization(forces, css, 235e6, false);
            return classifier;
        }

        // box of two channels 200 x 100 (tf 4, tw 4.5, r 12) toe to toe, S235, EN 1993-1-1 Table 5.2:
        // webs c/t = (200 - 8 - 24) / 4.5 = 37.33, flanges span both channels:
        // 2 (100 - 4.5 - 12) / 4 = 41.75.
        // In compression (33, 38, 42): webs class 2, flanges class 3.
        // Bent by Mz > 0 (compression at +x): the left web (x = -Width) is in tension only, the right
        // one wholly compressed, class 2; the flanges have psi = -1, alpha 0.5 (72, 83, 124): class 1
        [Fact]
        public void BoxOfTwoChannelsIsClassedByWebsAndSpanningFlanges()
        {
            var compressed = Classify(new InternalForce(-300e3, 0, 0, 0, 0, 0));
            var data = compressed.GetProfileClassificationCalculationData();
            Assert.Equal(168 / 4.5, data[0].Ratio, 9);
            Assert.Equal(41.75, data[2].Ratio, 9);
            Assert.Equal(new[] { 2, 2, 3, 3 }, new[] { data[0].Classification, data[1].Classification, data[2].Classification, data[3].Classification });
            Assert.Equal(3, compressed.GetProfileClassification());

            var bent = Classify(new InternalForce(0, 0, 0, 0, 0, 10e3));
            data = bent.GetProfileClassificationCalculationData();
            Assert.True(data[0].TensionOnly);
            Assert.Equal(1, data[1].Alpha, 9);
            Assert.Equal(2, data[1].Classification);
            Assert.Equal((-1.0, 0.5), (data[2].Psi, data[2].Alpha));
            Assert.Equal((1, 1), (data[2].Classification, data[3].Classification));
            Assert.Equal(2, bent.GetProfileClassification());
        }
    }
}
