using ConModeler.ConnectionPlugIn;
using Xunit;

namespace Tests.ConModeler
{
    public class CheckResDataInfoTests
    {
        // plate material rows of the check info are one row when fy, the design fy and fu agree to
        // 1 Pa, the origin names match and the strain-hardening factors agree (both unset counts as
        // agreeing); the other factors do not part them
        [Fact]
        public void PlateInfoRowsMatchOnStrengthsOriginAndGammaSh()
        {
            PlateCheckResDataInfo Info(double fy = 355e6, string origin = "EN", double gammaSh = double.NaN) =>
                new PlateCheckResDataInfo { MaterialFy = fy, MaterialFyDesign = 338e6, MaterialFu = 490e6, OriginName = origin, Gammash = gammaSh, Cf = 1 };

            var a = Info();
            Assert.True(a.Equals(new PlateCheckResDataInfo { MaterialFy = 355e6 + 0.5, MaterialFyDesign = 338e6, MaterialFu = 490e6, OriginName = "EN", Gammash = double.NaN, Cf = 2 }));
            Assert.False(a.Equals(Info(fy: 355e6 + 2)));
            Assert.False(a.Equals(Info(origin: "AISC")));
            Assert.False(a.Equals(Info(gammaSh: 1.2)));
            Assert.True(Info(gammaSh: 1.2).Equals(Info(gammaSh: 1.2)));
        }

        // bolt info rows match on tension, punching and shear resistance to 1 N; for preloaded bolts
        // the slip coefficient takes the place of the shear resistance
        [Fact]
        public void BoltInfoRowsMatchOnResistancesOrSlipCoefficient()
        {
            BoltCheckResDataInfo Info(double shear, double slip) =>
                new BoltCheckResDataInfo { BoltTensionResistance = 90e3, BoltPunchingResistance = 150e3, BoltShearResistance = shear, SlipResistanceCoeff = slip };

            Assert.True(Info(60e3, 0.3).Equals(Info(60e3 + 0.9, 0.5)));
            Assert.False(Info(60e3, 0.3).Equals(Info(61e3, 0.3)));
            Assert.True(Info(60e3, 0.3).EqualsPreloadedBolt(Info(61e3, 0.3)));
            Assert.False(Info(60e3, 0.3).EqualsPreloadedBolt(new BoltCheckResDataInfo { BoltTensionResistance = 92e3, BoltPunchingResistance = 150e3, BoltShearResistance = 60e3, SlipResistanceCoeff = 0.3 }));
        }
    }
}
