using System.Collections.Generic;
using PrideZa.ConnectionChecks.Service.AutoDesign;
using Xunit;

namespace Tests.ConnectionChecks
{
    public class BoltsUtilizationCalculatorTests
    {
        private sealed class Resistances : IBoltsResistances
        {
            public IDictionary<int, double> BoltBearingResistancesByPlateID { get; set; }
            public double BoltShearResistance { get; set; }
        }

        private sealed class Forces : IBoltsInternalForces
        {
            public IDictionary<int, IList<double>> BoltBearingForcesByBoltID { get; set; }
            public IDictionary<int, IList<double>> BoltShearForcesByBoltID { get; set; }
        }

        [Fact]
        public void GoverningUtilizationIsTheWorstBearingOrShearRatioOverAllBolts()
        {
            var resistances = new Resistances
            {
                BoltBearingResistancesByPlateID = new Dictionary<int, double> { { 10, 100.0 }, { 20, 50.0 } },
                BoltShearResistance = 80.0,
            };
            var forces = new Forces
            {
                // the second plate's force of bolt 2 against plate 20's resistance governs bearing: 40 / 50
                BoltBearingForcesByBoltID = new Dictionary<int, IList<double>> { { 1, new List<double> { 30.0, 20.0 } }, { 2, new List<double> { 10.0, 40.0 } } },
                BoltShearForcesByBoltID = new Dictionary<int, IList<double>> { { 1, new List<double> { 40.0 } }, { 2, new List<double> { 60.0, 20.0 } } },
            };

            Assert.Equal(0.8, new BoltsUtilizationCalculator(resistances, forces).MaximalUtilizationInShear, 12);

            forces.BoltShearForcesByBoltID[2][0] = 72.0;
            Assert.Equal(0.9, new BoltsUtilizationCalculator(resistances, forces).MaximalUtilizationInShear, 12);
        }
    }
}
