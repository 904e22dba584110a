using CI.Common;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.SteelChecks
{
    public class ProfWeldedIClassEN1993Tests
    {
        // welded I: flanges 300 x 20, web 500 x 12, in compression, S235 (EN 1993-1-1 Table 5.2):
        // the web is internal (33, 38, 42), the four flange outstands are outstands (9, 10, 14)
        [Fact]
        public void CompressedWeldedIIsClassedByWebAndOutstands()
        {
            var css = new CrossSectionWeldedI { FlangeWidth = 0.3, FlangeThickness = 0.02, WebHeight = 0.5, WebThickness = 0.012 };
            css.Components.Items.Add(new CssComponent(new Rectangle2D(0.3, 0.02, true), null));
            css.Components.Items.Add(new CssComponent(new Rectangle2D(0.3, 0.02, true), null));
            css.Components.Items.Add(new CssComponent(new Rectangle2D(0.5, 0.012, false), null));
            var classifier = new ProfWeldedIClassEN1993();
            classifier.Initialization(new InternalForce(-100e3, 0, 0, 0, 0, 0), css, 235e6, false);
            var data = classifier.GetProfileClassificationCalculationData();
            // the web is fully compressed: alpha 1 (not 0.5 + the axial shift, whose 66.4 class 1
            // limit passed any c/t up to 66 as class 1); 0.5 / 0.012 = 41.7: 38 < 41.7 <= 42, class 3
            Assert.Equal(1, data[0].Alpha, 9);
            Assert.Equal(42, data[0].Class3Limit, 9);
            Assert.Equal(3, data[0].Classification);
            // outstand (0.15 - 0.006) / 0.02 = 7.2 <= 9, class 1
            Assert.Equal(7.2, data[1].Ratio, 9);
            Assert.Equal(14, data[4].Class3Limit, 9);
            Assert.Equal(1, data[4].Classification);
            Assert.Equal(3, classifier.GetProfileClassification());
        }
    }
}
