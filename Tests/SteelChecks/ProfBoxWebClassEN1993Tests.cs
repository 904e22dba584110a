using CI.Common;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.SteelChecks
{
    public class ProfBoxWebClassEN1993Tests
    {
        // welded box, upper flange 804 x 20 over two webs 600 x 12, bottom flange 300 x 7.5 between
        // the webs 450 below the upper one; S235 in compression, EN 1993-1-1 Table 5.2:
        // webs 450 / 12 = 37.5, class 2 (33 < 37.5 <= 38); the upper flange between the webs
        // 300 / 20 = 15, class 1; the bottom flange 300 / 7.5 = 40, class 3 (38 < 40 <= 42); the
        // upper outstands ((804 - 300) / 2 - 12) / 20 = 12, class 3 (10 < 12 <= 14)
        [Fact]
        public void CompressedWebBoxIsClassedPartByPart()
        {
            var css = new CrossSectionBoxWeb
            {
                UpperFlangeWidth = 0.804, UpperFlangeThickness = 0.02, BottomFlangeWidth = 0.3, BottomFlangeThickness = 0.0075,
                WebHeight = 0.6, WebThickness = 0.012, FlangeDistance = 0.45,
            };
            css.Components.Items.Add(new CssComponent(new Rectangle2D(0.804, 0.02, true), null));
            css.Components.Items.Add(new CssComponent(new Rectangle2D(0.6, 0.012, false), null));
            css.Components.Items.Add(new CssComponent(new Rectangle2D(0.3, 0.0075, true), null));
            css.Components.Items.Add(new CssComponent(new Rectangle2D(0.6, 0.012, false), null));

            var classifier = new ProfBoxWebClassEN1993();
            classifier.Initialization(new InternalForce(-500e3, 0, 0, 0, 0, 0), css, 235e6, false);
            var data = classifier.GetProfileClassificationCalculationData();

            double[] ratios = { 37.5, 37.5, 15, 40, 12, 12 };
            int[] classes = { 2, 2, 1, 3, 3, 3 };
            for (int i = 0; i < 6; i++)
            {
                Assert.Equal(ratios[i], data[i].Ratio, 9);
                Assert.Equal(classes[i], data[i].Classification);
            }

            Assert.Equal(42, data[3].Class3Limit, 9);
            Assert.Equal(14, data[4].Class3Limit, 9);
            Assert.Equal(3, classifier.GetProfileClassification());
        }
    }
}
