using CI.Common;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.SteelChecks
{
    public class ProfBoxFlClassEN1993Tests
    {
        // welded box, flanges standing out beyond the webs: upper flange 600 x 20, bottom 400 x 10,
        // webs 400 x 10 at a clear distance of 200; S235 in compression, EN 1993-1-1 Table 5.2
        // (internal 33, 38, 42; outstands 9, 10, 14):
        // webs 400 / 10 = 40, class 3; upper flange between the webs 200 / 20 = 10, bottom 200 / 10
        // = 20, class 1; upper outstands ((600 - 200) / 2 - 10) / 20 = 9.5, class 2; bottom ones
        // ((400 - 200) / 2 - 10) / 10 = 9, class 1
        [Fact]
        public void CompressedFlangedBoxIsClassedPartByPart()
        {
            var css = new CrossSectionBoxFl
            {
                UpperFlangeWidth = 0.6, UpperFlangeThickness = 0.02, BottomFlangeWidth = 0.4, BottomFlangeThickness = 0.01,
                WebHeight = 0.4, WebThickness = 0.01, WebDistance = 0.2,
            };
            css.Components.Items.Add(new CssComponent(new Rectangle2D(0.6, 0.02, true), null));
            css.Components.Items.Add(new CssComponent(new Rectangle2D(0.4, 0.01, true), null));
            css.Components.Items.Add(new CssComponent(new Rectangle2D(0.4, 0.01, false), null));
            css.Components.Items.Add(new CssComponent(new Rectangle2D(0.4, 0.01, false), null));

            var classifier = new ProfBoxFlClassEN1993();
            classifier.Initialization(new InternalForce(-500e3, 0, 0, 0, 0, 0), css, 235e6, false);
            var data = classifier.GetProfileClassificationCalculationData();

            double[] ratios = { 40, 40, 10, 20, 9.5, 9.5, 9, 9 };
            int[] classes = { 3, 3, 1, 1, 2, 2, 1, 1 };
            for (int i = 0; i < 8; i++)
            {
                Assert.Equal(ratios[i], data[i].Ratio, 9);
                Assert.Equal(classes[i], data[i].Classification);
                Assert.Equal(i < 4, data[i].InternalPart);
            }

            Assert.Equal((9.0, 10.0, 14.0), (data[4].Class1Limit, data[4].Class2Limit, data[4].Class3Limit));
            Assert.Equal(3, classifier.GetProfileClassification());
        }
    }
}
