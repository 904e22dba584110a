using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.DataModel
{
    public class WplForShearReductionTests
    {
        private static CrossSection Css(IRegion2D geometry)
        {
            var css = new CrossSection(1, "CSS");
            css.Components.Items.Add(new CssComponent(geometry, null));
            return css;
        }

        // square RHS 200x200x10: Wpl = (0.2^3 - 0.18^3) / 4 = 5.42e-4 about both axes; the walls
        // across the bending axis (b - t) t (h - t) = 0.19 * 0.01 * 0.19 = 3.61e-4 take ro1, the
        // rest 1.81e-4 ro2 (about axis 2 swapped): ro1 0.4, ro2 0.2 give
        // w1 = 5.42e-4 - 3.61e-4 * 0.4 - 1.81e-4 * 0.2 = 3.614e-4, w2 = 5.42e-4 - 0.722e-4 - 0.724e-4 = 3.974e-4
        [Fact]
        public void HollowSectionReducesWallsBySharedShear()
        {
            WplForShearReduction.GetReducedWpl(Css(new CssSteelRectangularHollow { Width = 0.2, Depth = 0.2, Thickness = 0.01 }), 0.4, 0.2, out var w1, out var w2);

            Assert.Equal(3.614e-4, w1, 8);
            Assert.Equal(3.974e-4, w2, 8);
        }

        // a solid square: both shear areas alike, a = (0.6 + 0.2) / 2 = 0.4, Wpl = 0.1^3 / 4 = 2.5e-4,
        // reduced to 2.5e-4 * 0.6 = 1.5e-4 about both axes
        [Fact]
        public void SolidSectionUsesAreaWeightedRatio()
        {
            WplForShearReduction.GetReducedWpl(Css(new Rectangle2D(0.1, 0.1, true)), 0.6, 0.2, out var w1, out var w2);

            Assert.Equal(1.5e-4, w1, 9);
            Assert.Equal(1.5e-4, w2, 9);
        }
    }
}
