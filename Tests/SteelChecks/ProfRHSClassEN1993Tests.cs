using CI.Common;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.SteelChecks
{
    public class ProfRHSClassEN1993Tests
    {
        private static ProfRHSClassEN1993 Classify(double width, double depth, InternalForce forces, double fy)
        {
            var css = new CrossSection(1, "RHS");
            css.Components.Items.Add(new CssComponent(new CssSteelRectangularHollow { Width = width, Depth = depth, Thickness = 0.005, OuterRadius = 0.0075 }, null));
            var classifier = new ProfRHSClassEN1993();
            classifier.Initialization(forces, css, fy, false);
            return classifier;
        }

        // square tube 200 x 200 x 5 (r 7.5), S355 (eps 0.8136): both walls c/t = (200 - 15) / 5 = 37.
        // Bent by My, the flange wall (index 1) is all compressed: 42 eps = 34.17 < 37, class 4; the
        // web wall (index 0) has alpha 0.5, psi -1: 72 eps = 58.58, class 1. By Mz the walls swap.
        // A pulled tube is class 1.
        [Fact]
        public void BendingMakesTheCompressedWallGovern()
        {
            double eps = System.Math.Sqrt(235.0 / 355.0);

            var my = Classify(0.2, 0.2, new InternalForce(0, 0, 0, 0, 50e3, 0), 355e6);
            var data = my.GetProfileClassificationCalculationData();
            Assert.Equal(37, data[0].Ratio, 9);
            Assert.Equal(0.5, data[0].Alpha, 9);
            Assert.Equal(72 * eps, data[0].Class1Limit, 9);
            Assert.Equal(1, data[0].Classification);
            Assert.Equal(1, data[1].Alpha, 9);
            Assert.Equal(42 * eps, data[1].Class3Limit, 9);
            Assert.Equal(4, data[1].Classification);
            Assert.Equal(4, my.GetProfileClassification());

            var mz = Classify(0.2, 0.2, new InternalForce(0, 0, 0, 0, 0, 50e3), 355e6).GetProfileClassificationCalculationData();
            Assert.Equal((4, 1), (mz[0].Classification, mz[1].Classification));
            Assert.Equal(0.5, mz[1].Alpha, 9);

            var pulled = Classify(0.2, 0.2, new InternalForce(100e3, 0, 0, 0, 0, 0), 355e6);
            Assert.True(pulled.GetProfileClassificationCalculationData()[0].TensionOnly);
            Assert.Equal(1, pulled.GetProfileClassification());
        }

        // 200 x 100 x 5 bent by My with N: the two webs share N, so the neutral axis of each moves by
        // N / (4 t fy) = 117500 / (4 * 0.005 * 235e6) = 25 mm: alpha = (92.5 + 25) / 185 = 0.63514,
        // class 1 limit 396 / (13 alpha - 1) = 54.57
        [Fact]
        public void AxialForceIsSharedByBothWebs()
        {
            var data = Classify(0.1, 0.2, new InternalForce(-117500, 0, 0, 0, 50e3, 0), 235e6).GetProfileClassificationCalculationData();
            double alpha = 0.1175 / 0.185;

            Assert.Equal(alpha, data[0].Alpha, 9);
            Assert.Equal(396 / (13 * alpha - 1), data[0].Class1Limit, 9);
            Assert.Equal(1, data[0].Classification);
        }
    }
}
