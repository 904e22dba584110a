using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.StructuralModel
{
    public class CrossSectionTypeCodeTests
    {
        // the steel check's type code 0 is the one-component section (its geometry decides, as in
        // the fire section factor's OneComponentCss branch): a solid 20 x 100 rectangle is supported
        // and its thinner side is the governing plate thickness
        [Fact]
        public void OneComponentRectangleIsTypeCodeZeroInSteelCheck()
        {
            var css = new CrossSection();
            css.SetCrossSectionType(CrossSectionType.OneComponentCss);
            css.Components.Items.Add(new CssComponent(new Rectangle2D(0.02, 0.1, true), null));

            Assert.True(SteelCheckENHelper.CompatibleCrossSection(css));
            Assert.Equal(0.02, SteelCheckENHelper.GetMaxMaterialThickness(css), 9);
        }
    }
}
