using CI.Common;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.SteelChecks
{
    public class ProfWeldedTClassEN1993Tests
    {
        // welded T: flange 100 x 10, web 300 x 6, in compression, S235 (EN 1993-1-1 Table 5.2): the
        // web of a T is an outstand, c/t = 50 > 14: class 4, wholly compressed (alpha 1, not the
        // plastic depth 233 mm less tf plus the axial shift 35 mm over 300 = 0.86); flange
        // outstands (50 - 3) / 10 = 4.7 <= 9: class 1
        [Fact]
        public void CompressedWeldedTIsClassedByItsOutstandWeb()
        {
            var css = new CrossSectionWeldedT { FlangeWidth = 0.1, FlangeThickness = 0.01, WebHeight = 0.3, WebThickness = 0.006 };
            css.Components.Items.Add(new CssComponent(new Rectangle2D(0.3, 0.006, false), null));
            css.Components.Items.Add(new CssComponent(new Rectangle2D(0.1, 0.01, true), null));
            var classifier = new ProfWeldedTClassEN1993();
            classifier.Initialization(new InternalForce(-100e3, 0, 0, 0, 0, 0), css, 235e6, false);
            var data = classifier.GetProfileClassificationCalculationData();

            Assert.Equal(50, data[0].Ratio, 9);
            Assert.Equal(1, data[0].Alpha, 9);
            Assert.Equal(14, data[0].Class3Limit, 9);
            Assert.Equal(4, data[0].Classification);
            Assert.Equal(4.7, data[1].Ratio, 9);
            Assert.Equal((1, 1), (data[1].Classification, data[2].Classification));
            Assert.Equal(4, classifier.GetProfileClassification());
        }
    }
}
