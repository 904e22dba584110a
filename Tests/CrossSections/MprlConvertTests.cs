using PrideZa.CssData.Conversion;
using PrideZa.CssData.Shapes;
using SyneLin.MprlModel;
using Xunit;

namespace Tests.CrossSections
{
    public class MprlConvertTests
    {
        // a shape is looked up in the library under the family of its single profile: paired and
        // boxed angles as angles, channels as channels, I pairs and boxes as I; shapes without a
        // library family get none
        [Fact]
        public void ComposedShapesAreLookedUpUnderTheFamilyOfTheirProfile()
        {
            Assert.Equal(CssType.ANGLE, MprlConvert.GetMprlCssType(typeof(ShapeSteelBox4L)));
            Assert.Equal(CssType.ANGLE, MprlConvert.GetMprlCssType(typeof(ShapeSteelPairLt)));
            Assert.Equal(CssType.CHANNEL, MprlConvert.GetMprlCssType(typeof(ShapeSteelPairUo)));
            Assert.Equal(CssType.IShape, MprlConvert.GetMprlCssType(typeof(ShapeSteelBox2I)));
            Assert.Equal(CssType.Tee, MprlConvert.GetMprlCssType(typeof(ShapeSteelTICut)));
            Assert.Equal(CssType.RHS, MprlConvert.GetMprlCssType(typeof(ShapeSteelRectangularHollow)));
            Assert.Null(MprlConvert.GetMprlCssType(typeof(ShapeSteelGcss)));
            Assert.Null(MprlConvert.GetMprlCssType(typeof(ShapeSteelWeldedI)));
        }
    }
}
