using CI.Common;
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Service.Steel.Calculations.Common;
using Xunit;

namespace Tests.SteelChecks
{
    public class CheckHelperTests
    {
        private static CrossSection Css(IRegion2D geometry)
        {
            var css = new CrossSection(1, "CSS");
            css.Components.Items.Add(new CssComponent(geometry, null));
            return css;
        }

        // a tube's moments turn onto their resultant: My 3, Mz 4 gives the angle atan(4/3)
        // (cos 0.6, sin 0.8): My' = 3 * 0.6 + 4 * 0.8 = 5, Mz' = -3 * 0.8 + 4 * 0.6 = 0; the shears
        // turn alike: Qy 1, Qz 0 gives Qy' = 0.6, Qz' = -0.8; N and Mx stay
        [Fact]
        public void TubeForcesTurnOntoTheResultantMoment()
        {
            var forces = new InternalForce(-10, 1, 0, 2, 3, 4);
            CheckHelper.RecalculateInternalForces(Css(new CssSteelCircularHollow { Radius = 0.05, Thickness = 0.005 }), forces);

            Assert.Equal(5.0, forces.My, 9);
            Assert.Equal(0.0, forces.Mz, 9);
            Assert.Equal(0.6, forces.Qy, 9);
            Assert.Equal(-0.8, forces.Qz, 9);
            Assert.Equal(-10.0, forces.N);
            Assert.Equal(2.0, forces.Mx);

            // My -3, Mz 4: angle pi - atan(4/3) (cos -0.6, sin 0.8): My' = 1.8 + 3.2 = 5, Mz' = 2.4 - 2.4 = 0
            var second = new InternalForce(0, 0, 0, 0, -3, 4);
            CheckHelper.RecalculateInternalForces(Css(new CssSteelCircularHollow { Radius = 0.05, Thickness = 0.005 }), second);
            Assert.Equal(5.0, second.My, 9);
            Assert.Equal(0.0, second.Mz, 9);

            // a flat bar is not round: nothing changes
            var bar = new InternalForce(0, 1, 0, 0, 3, 4);
            CheckHelper.RecalculateInternalForces(Css(new Rectangle2D(0.2, 0.02, true)), bar);
            Assert.Equal((3.0, 4.0, 1.0, 0.0), (bar.My, bar.Mz, bar.Qy, bar.Qz));
        }
    }
}
