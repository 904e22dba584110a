using CI.Common;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.SteelChecks
{
    public class ProfTClassEN1993Tests
    {
        // rolled T 130 x 130 (tf 10, tw 10), S235, in compression (EN 1993-1-1 Table 5.2, sheet 2):
        // the web is an outstand, c/t = (130 - 10) / 10 = 12: 10 < 12 <= 14, class 3 (an internal
        // part would be class 1); it is wholly compressed, so alpha is 1 (not the plastic depth
        // 9.6 mm less tf plus the axial shift 200 kN / (10 mm x 235 MPa) / 2 = 42.6 mm over 120);
        // flange halves (65 - 5) / 10 = 6 <= 9, class 1
        [Fact]
        public void CompressedTIsClassedByItsOutstandWeb()
        {
            var css = new CrossSection();
            css.Components.Items.Add(new CssComponent(new CssSteelShapeTrec { Height = 0.13, Width = 0.13, Tf = 0.01, Tw = 0.01 }, null));
            var classifier = new ProfTClassEN1993();
            classifier.Initialization(new InternalForce(-200e3, 0, 0, 0, 0, 0), css, 235e6, false);
            var data = classifier.GetProfileClassificationCalculationData();

            Assert.Equal(12, data[0].Ratio, 9);
            Assert.Equal(1, data[0].Alpha, 9);
            Assert.Equal((10.0, 14.0), (data[0].Class2Limit, data[0].Class3Limit));
            Assert.Equal(3, data[0].Classification);
            Assert.Equal(-235e6, data[0].F1, 3);
            Assert.Equal(6, data[1].Ratio, 9);
            Assert.Equal((1, 1), (data[1].Classification, data[2].Classification));
            Assert.Equal(3, classifier.GetProfileClassification());
        }

        // T 130 deep, flange 300 x 10, web 10, S235: a flange half is an outstand with
        // c/t = (150 - 5) / 10 = 14.5 > 14, class 4 when compressed. My > 0 compresses the flange
        // (the top fibre), My < 0 puts it in tension (class 1, tension only)
        [Fact]
        public void BendingCompressesTheFlangeOnItsOwnSide()
        {
            var css = new CrossSection();
            css.Components.Items.Add(new CssComponent(new CssSteelShapeTrec { Height = 0.13, Width = 0.3, Tf = 0.01, Tw = 0.01 }, null));

            var sagging = new ProfTClassEN1993();
            sagging.Initialization(new InternalForce(0, 0, 0, 0, 20e3, 0), css, 235e6, false);
            var data = sagging.GetProfileClassificationCalculationData();
            Assert.Equal(14.5, data[1].Ratio, 9);
            Assert.Equal((4, 4), (data[1].Classification, data[2].Classification));

            var hogging = new ProfTClassEN1993();
            hogging.Initialization(new InternalForce(0, 0, 0, 0, -20e3, 0), css, 235e6, false);
            data = hogging.GetProfileClassificationCalculationData();
            Assert.Equal((1, 1), (data[1].Classification, data[2].Classification));
        }
    }
}
