using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Service.Steel.Calculations;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.SteelChecks
{
    public class AmVCalculatorTests
    {
        private static CrossSection Rhs(double width, double depth, double thickness, double radius)
        {
            var css = new CrossSection(1, "RHS") { CrossSectionType = CrossSectionType.bRectHollow };
            css.Components.Items.Add(new CssComponent(new CssSteelRectangularHollow { Width = width, Depth = depth, Thickness = thickness, OuterRadius = radius }, null));
            return css;
        }

        private static BasicSteelCheckData Exposure(FireExposionType exposure) =>
            new BasicSteelCheckData { FireDesignData = new FireDesignData { FireExposion = exposure } };

        // EN 1993-1-2 4.2.5.1: unprotected Am/V = heated perimeter / area. A sharp 200 x 100 x 10 tube:
        // perimeter 2 (0.2 + 0.1) = 0.6 m, area 0.2 * 0.1 - 0.18 * 0.08 = 0.0056 m2: 107.14 1/m
        [Fact]
        public void UnprotectedTubeFactorIsHeatedPerimeterOverArea()
        {
            var css = Rhs(0.2, 0.1, 0.01, 0.0);

            Assert.Equal(0.6 / 0.0056, AmVCalculator.GetSectionFactorAmV(css, Exposure(FireExposionType.AllSides)), 6);
        }

        // board protection follows the enclosing box 2 (b + h) whatever the corners, less b on two
        // sides; unprotected, two-sided exposure drops only the straight part b - 2 r of the face
        // (0.2 - 2 * 0.02 = 0.16); the area is the section's own
        [Fact]
        public void BoardsBoxTheTubeWhileTheBareFaceLosesOnlyItsStraightPart()
        {
            var css = Rhs(0.2, 0.1, 0.01, 0.02);
            double a = css.CssCharact.A;

            Assert.Equal(0.6 / a, AmVCalculator.GetSectionFactorApVBoard(css, Exposure(FireExposionType.AllSides)), 6);
            Assert.Equal(0.4 / a, AmVCalculator.GetSectionFactorApVBoard(css, Exposure(FireExposionType.Exposed2SidesOnly)), 6);

            double all = AmVCalculator.GetSectionFactorAmV(css, Exposure(FireExposionType.AllSides));
            double twoSides = AmVCalculator.GetSectionFactorAmV(css, Exposure(FireExposionType.Exposed2SidesOnly));
            Assert.Equal(0.16, (all - twoSides) * a, 9);
        }

        // EN 1993-1-2 Table 4.3: boards round a tube of diameter d = 2 r box it in a square, 4 d = 8 r,
        // less one face d on two sides: r = 0.1 gives 0.8 and 0.6 over the area
        [Fact]
        public void BoardsBoxARoundTubeInASquareOfItsDiameter()
        {
            var css = new CrossSection(1, "CHS") { CrossSectionType = CrossSectionType.RoundHollowSection };
            css.Components.Items.Add(new CssComponent(new CssSteelCircularHollow { Radius = 0.1, Thickness = 0.01 }, null));
            double a = css.CssCharact.A;

            Assert.Equal(0.8 / a, AmVCalculator.GetSectionFactorApVBoard(css, Exposure(FireExposionType.AllSides)), 6);
            Assert.Equal(0.6 / a, AmVCalculator.GetSectionFactorApVBoard(css, Exposure(FireExposionType.Exposed2SidesOnly)), 6);
        }
    }
}
