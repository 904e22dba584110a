using CI.Common;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.SteelChecks
{
    public class ProfWeldedIAsymClassEN1993Tests
    {
        // welded I, top flange 300 x 20, bottom flange 200 x 16, web 500 x 12, in compression, S235
        // (EN 1993-1-1 Table 5.2): web internal (33, 38, 42), outstands per flange (9, 10, 14)
        [Fact]
        public void CompressedAsymmetricWeldedIIsClassedByWebAndEachFlange()
        {
            var css = new CrossSectionWeldedIAsym { UpperFlangeWidth = 0.3, UpperFlangeThickness = 0.02, BottomFlangeWidth = 0.2, BottomFlangeThickness = 0.016, WebHeight = 0.5, WebThickness = 0.012 };
            css.Components.Items.Add(new CssComponent(new Rectangle2D(0.3, 0.02, true), null));
            css.Components.Items.Add(new CssComponent(new Rectangle2D(0.2, 0.016, true), null));
            css.Components.Items.Add(new CssComponent(new Rectangle2D(0.5, 0.012, false), null));
            var classifier = new ProfWeldedIAsymClassEN1993();
            classifier.Initialization(new InternalForce(-100e3, 0, 0, 0, 0, 0), css, 235e6, false);
            var data = classifier.GetProfileClassificationCalculationData();
            // fully compressed web: alpha 1; 0.5 / 0.012 = 41.7: 38 < 41.7 <= 42, class 3
            Assert.Equal(1, data[0].Alpha, 9);
            Assert.Equal(3, data[0].Classification);
            // top outstand (0.15 - 0.006) / 0.02 = 7.2, bottom (0.1 - 0.006) / 0.016 = 5.875: class 1
            Assert.Equal(7.2, data[1].Ratio, 9);
            Assert.Equal(5.875, data[3].Ratio, 9);
            Assert.Equal(1, data[4].Classification);
            Assert.Equal(3, classifier.GetProfileClassification());
        }
    }
}
