using System;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Formulas.AISC;
using Xunit;

namespace Tests.Report
{
    public class StandOffAnchorFormulasAISCTests
    {
        private static readonly FormulaTestUnits S = new FormulaTestUnits();

        private static IStandOffAnchorFormulasGeneratorAISC Of(bool lrfd) => lrfd ? new StandOffAnchorFormulasLRFD(S) : new StandOffAnchorFormulasASD(S);

        // compression (AISC E3): the inelastic branch prints Fcr = 0.658^(Fy/Fe) Fy, the elastic one 0.877 Fe;
        // the compression force, held as a negative tension, is shown as its size; a unity check
        // above 1 turns the relation round
        [Theory]
        [InlineData(true, true, @"F_{cr} = [0.658] ^{\frac{F_y}{F_e}} \cdot F_y = [250]", @"\ge F_t = [12]")]
        [InlineData(true, false, @"F_{cr} = [0.877] \cdot F_e = [250]", @"\ge F_t = [12]")]
        [InlineData(false, true, @"F_{cr} = [0.658] ^{\frac{F_y}{F_e}} \cdot F_y = [250]", @"\ge F_t = [12]")]
        [InlineData(false, false, @"F_{cr} = [0.877] \cdot F_e = [250]", @"\ge F_t = [12]")]
        public void CompressionPrintsTheBucklingBranchAndTheForceSize(bool lrfd, bool inelastic, string fcr, string relation)
        {
            var anchor = new BoltCheckResData { CompressionResistance = 40, BoltTensionForce = -12, UnityCheckCompression = 0.3, FcrStandOffFstEq = inelastic, Fcr = 250, LcStandOff = 100, le = 50 };

            string html = Of(lrfd).GetStandOffAnchorAxialCompressionCapacityFormula(anchor, S);

            Assert.Contains(fcr, html);
            Assert.Contains(relation, html);
            Assert.Contains(@"L_c = 2 \cdot l =  [100]", html);

            anchor.UnityCheckCompression = 1.2;
            Assert.Contains(@"\lt F_t = [12]", Of(lrfd).GetStandOffAnchorAxialCompressionCapacityFormula(anchor, S));
        }

        // bending (AISC F11): Mn = Z Fy until capped at 1.6 Sx Fy; the governing line names the branch used
        [Theory]
        [InlineData(true, @"\phi_b M_n = \phi_b \cdot Z \cdot F_y =  [5]", @"\phi_b M_n = \phi_b \cdot [1.6] \cdot S_x \cdot F_y =  [5]")]
        [InlineData(false, @"\frac{M_n}{\Omega_b} = \frac{Z \cdot F_y}{\Omega_b} =  [5]", @"\frac{M_n}{\Omega_b} = \frac{[1.6] \cdot S_x \cdot F_y}{\Omega_b} =  [5]")]
        public void BendingShowsTheCapOnlyWhenReached(bool lrfd, string plastic, string capped)
        {
            var anchor = new BoltCheckResData { MomentResistance = 5, BoltMomentForce = 2, UnityCheckBending = 0.4 };

            string free = Of(lrfd).GetStandOffAnchorBendingCapacityFormula(anchor, S);
            anchor.BendingResistanceLimitReached = true;
            string limited = Of(lrfd).GetStandOffAnchorBendingCapacityFormula(anchor, S);

            Assert.Contains(plastic, free);
            Assert.DoesNotContain(capped, free);
            Assert.Contains(capped, limited);
            Assert.DoesNotContain(plastic, limited);
        }

        // steel interaction N/Pn + M/Mn <= 1: under compression ASD divides by the compression
        // resistance, in tension by the tension resistance; the ASD writer has no concrete interaction
        [Fact]
        public void AsdInteractionDividesByTheResistanceOfTheForceSense()
        {
            var anchor = new BoltCheckResData { BoltTensionForce = -10, CompressionResistance = 30, BoltTensionResistance = 60, InteractionTensionShearSteel = 0.9 };
            var asd = new StandOffAnchorFormulasASD(S);

            string compression = asd.GetStandoffSteelLinearInteractionFormula(anchor, S);
            anchor.BoltTensionForce = 10;
            string tension = asd.GetStandoffSteelLinearInteractionFormula(anchor, S);

            Assert.Contains(@"\le  1", compression);
            Assert.Contains("P_n = [30]\\)<br/>Cr", compression);
            Assert.Contains("P_n = [60]\\)<br/>Tr", tension);
            Assert.Throws<InvalidOperationException>(() => asd.GetStandoffConcreteLinearInteractionFormula(anchor, S));
        }

        // LRFD interaction names the force by its sense: tension (Nt, Tr) when positive, otherwise
        // compression (NfStandoff, compRes)
        [Fact]
        public void LrfdInteractionNamesTheForceSense()
        {
            var anchor = new BoltCheckResData { BoltTensionForce = 10, BoltTensionResistance = 60, InteractionTensionShearSteel = 1.1 };
            var lrfd = new StandOffAnchorFormulasLRFD(S);

            string tension = lrfd.GetStandoffSteelLinearInteractionFormula(anchor, S);
            anchor.BoltTensionForce = -10;
            string compression = lrfd.GetStandoffSteelLinearInteractionFormula(anchor, S);

            Assert.Contains(@"\gt  [1]", tension);
            Assert.Contains("N = [10]\\)<br/>Nt", tension);
            Assert.Contains("\\)<br/>Tr", tension);
            Assert.Contains("N = [-10]\\)<br/>NfStandoff", compression);
            Assert.Contains("\\)<br/>compRes", compression);
        }

        // under compression the LRFD interaction shows the compression resistance as P_n
        [Fact]
        public void LrfdInteractionShowsTheResistanceOfTheForceSense()
        {
            var anchor = new BoltCheckResData { BoltTensionForce = -10, CompressionResistance = 30, BoltTensionResistance = 60 };

            Assert.Contains("P_n = [30]\\)<br/>compRes", new StandOffAnchorFormulasLRFD(S).GetStandoffSteelLinearInteractionFormula(anchor, S));
        }
    }
}
