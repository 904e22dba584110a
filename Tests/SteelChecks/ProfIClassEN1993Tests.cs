using CI.Common;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.SteelChecks
{
    public class ProfIClassEN1993Tests
    {
        private static ProfIClassEN1993 Classify(double width, double flange, InternalForce forces, double fy)
        {
            var css = new CrossSection(1, "I");
            css.Components.Items.Add(new CssComponent(new CssSteelShapeIrec { Height = 0.3, Width = width, FlangeThickness = flange, WebThickness = 0.0071, Arc = 0.015 }, null));
            var classifier = new ProfIClassEN1993();
            classifier.Initialization(forces, css, fy, false);
            return classifier;
        }

        // rolled I 300 x 150 (tf 10.7, tw 7.1, r 15) in compression, EN 1993-1-1 Table 5.2: web
        // c/t = (300 - 21.4 - 30) / 7.1 = 35.01 against 33, 38, 42 eps (class 2 in S235; in S355,
        // eps 0.8136, 42 eps = 34.17: class 4); outstands (75 - 3.55 - 15) / 10.7 = 5.28 <= 9: class 1
        [Fact]
        public void CompressedRolledIIsClassedByItsWeb()
        {
            var s235 = Classify(0.15, 0.0107, new InternalForce(-100e3, 0, 0, 0, 0, 0), 235e6);
            var data = s235.GetProfileClassificationCalculationData();
            Assert.Equal(248.6 / 7.1, data[0].Ratio, 9);
            Assert.Equal(1, data[0].Alpha, 9);
            Assert.Equal((33.0, 38.0, 42.0), (data[0].Class1Limit, data[0].Class2Limit, data[0].Class3Limit));
            Assert.Equal(56.45 / 10.7, data[1].Ratio, 9);
            Assert.Equal(1, data[4].Classification);
            Assert.Equal(2, s235.GetProfileClassification());

            Assert.Equal(4, Classify(0.15, 0.0107, new InternalForce(-100e3, 0, 0, 0, 0, 0), 355e6).GetProfileClassification());

            // no N, My or Mz: nothing is compressed, class 1
            Assert.Equal(1, Classify(0.15, 0.0107, new InternalForce(0, 5e3, 0, 0, 0, 0), 355e6).GetProfileClassification());
        }

        // wide thin flanges 300 x 10: outstand c/t = (150 - 3.55 - 15) / 10 = 13.15, class 3 when
        // compressed (10 < 13.15 <= 14). My > 0 compresses the top flange (parts 1, 2), the bottom
        // one (parts 3, 4) is in tension only; My < 0 the other way round. The bent web has
        // alpha 0.5: class 1 limit 36 / 0.5 = 72
        [Fact]
        public void BendingCompressesTheFlangeOnItsSide()
        {
            var sagging = Classify(0.3, 0.01, new InternalForce(0, 0, 0, 0, 50e3, 0), 235e6);
            var data = sagging.GetProfileClassificationCalculationData();
            Assert.Equal(0.5, data[0].Alpha, 9);
            Assert.Equal(72, data[0].Class1Limit, 9);
            Assert.Equal(1, data[0].Classification);
            Assert.Equal(13.145, data[1].Ratio, 9);
            Assert.Equal((3, 3), (data[1].Classification, data[2].Classification));
            Assert.True(data[3].TensionOnly && data[4].TensionOnly);
            Assert.Equal(3, sagging.GetProfileClassification());

            var hogging = Classify(0.3, 0.01, new InternalForce(0, 0, 0, 0, -50e3, 0), 235e6).GetProfileClassificationCalculationData();
            Assert.True(hogging[1].TensionOnly && hogging[2].TensionOnly);
            Assert.Equal((3, 3), (hogging[3].Classification, hogging[4].Classification));
        }

        // EN 1993-1-1 Table 5.2 note: compression N moves the plastic neutral axis of the web by
        // N / (2 tw fy): N = 2 * 0.0071 * 235e6 * 0.03 = 100110 N gives 30 mm, so
        // alpha = (124.3 + 30) / 248.6 = 0.62068, class 1 limit 396 / (13 alpha - 1) = 56.02
        [Fact]
        public void AxialForceShiftsTheWebNeutralAxis()
        {
            var data = Classify(0.15, 0.0107, new InternalForce(-100110, 0, 0, 0, 50e3, 0), 235e6).GetProfileClassificationCalculationData();
            double alpha = 0.1543 / 0.2486;

            Assert.Equal(alpha, data[0].Alpha, 9);
            Assert.Equal(396 / (13 * alpha - 1), data[0].Class1Limit, 9);
            Assert.Equal(456 / (13 * alpha - 1), data[0].Class2Limit, 9);
            Assert.Equal(1, data[0].Classification);
        }
    }
}
