using CI.ServiceTypes.Concrete;
using Singletons;
using Xunit;

namespace Tests.DRD
{
    public class ReinforcementDataComparerTests
    {
        private static ReinforcementData Row(double ratioGeom, double fctm, StiffeningModel model) =>
            new ReinforcementData(null, 0.01, ratioGeom, 0.016, fctm, 33000, model);

        // rows of the rebar table are one row when ratio, diameter, Ec and fctm (within 1) match;
        // the geometrical ratio is left out only with stiffening and no stiffening model (NoSC)
        [Fact]
        public void RowsDifferingOnlyInGeometricalRatioMergeOnlyWithoutAStiffeningModel()
        {
            var withStiffening = new ReinforcementData.ReinforcementDataComparer(true);
            var without = new ReinforcementData.ReinforcementDataComparer(false);

            // geometrical ratio 0.02 vs 0.03; fctm 2.9 vs 3.5 is within 1
            Assert.True(withStiffening.Equals(Row(0.02, 2.9, StiffeningModel.NoSC), Row(0.03, 3.5, StiffeningModel.NoSC)));
            Assert.False(without.Equals(Row(0.02, 2.9, StiffeningModel.NoSC), Row(0.03, 3.5, StiffeningModel.NoSC)));
            Assert.False(withStiffening.Equals(Row(0.02, 2.9, StiffeningModel.RECTANGLE), Row(0.03, 2.9, StiffeningModel.RECTANGLE)));

            // fctm 2.9 vs 4.0 differs by more than 1; models differ
            Assert.False(withStiffening.Equals(Row(0.02, 2.9, StiffeningModel.NoSC), Row(0.02, 4.0, StiffeningModel.NoSC)));
            Assert.False(without.Equals(Row(0.02, 2.9, StiffeningModel.NoSC), Row(0.02, 2.9, StiffeningModel.RECTANGLE)));
        }
    }
}
