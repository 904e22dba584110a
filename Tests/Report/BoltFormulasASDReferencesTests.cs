using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Formulas.AISC;
using Xunit;

namespace Tests.Report
{
    public class BoltFormulasASDReferencesTests
    {
        private static readonly FormulaTestUnits S = new FormulaTestUnits();

        // ASD cites its clauses by number ((ReferenceSteel)26, 11, 9); they must be the clauses the LRFD
        // writer names in the same places: ASD tension, bearing strength and bearing in bending
        [Fact]
        public void AsdCitesTheSameClausesAsLrfd()
        {
            var bolt = new BoltCheckResData { IsBoltInBending = true, UnityCheckTension = 1 };

            Assert.Contains("{Bolt_ASD_Tension}", new BoltFormulasASD(S, S).GetBoltTensileResistanceFormula(bolt, S));
            Assert.Contains("{Bearing_strength_Rn_}, {BearingStrengthInBendingWhenLoadedInCommonDirection}", new BoltFormulasASD(S, S).GetBoltBearingResistanceFormula(bolt, S));
            Assert.Contains("{Bearing_strength_Rn_}, {BearingStrengthInBendingWhenLoadedInCommonDirection}", new BoltFormulasLRFD(S, S).GetBoltBearingResistanceFormula(bolt, S));
        }
    }
}
