using System.Collections.Generic;
using CI.Common;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection.Fibres;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.DataModel
{
    public class ElasticStressCalcEN1993Tests
    {
        private sealed class Fibre : ICssFibre
        {
            public IMaterial Material => null;
            public double SigmaNCoeff { get; set; }
            public double SigmaMxCoeff { get; set; }
            public double SigmaMyCoeff { get; set; }
            public double TauXCoeff { get; set; }
            public double TauYCoeff { get; set; }
            public double TauTCoeff { get; set; }
        }

        private static ElasticStressCalcEN1993 Calc(InternalForce f, params ICssFibre[] fibres)
        {
            var c = new ElasticStressCalcEN1993();
            c.CalculateExtremeElasticStress(f, new CrossSection(1, "C") { Fibres = new List<ICssFibre>(fibres) }, 200, 0.5, 1);
            return c;
        }

        // fy 200 * 0.5 / 1 = 100. N -100, Qy 10, Qz -20, Mx 5, My 30:
        // fibre 0: sigma -100*0.1 + 30*(-1) = -40, tau |-20|*0.5 + |5|*2 = 20, St.Venant 10,
        //   (sigma/f)^2 + 3 (tau/f)^2 = 0.16 + 0.12 = 0.28;
        // fibre 1: sigma -10 + 30 = 20, tau 10*0.5 = 5, 0.04 + 0.0075 = 0.0475: fibre 0 governs
        [Fact]
        public void ExtremesComeFromTheWorstFibre()
        {
            var c = Calc(new InternalForce(-100, 10, -20, 5, 30, 0),
                new Fibre { SigmaNCoeff = 0.1, SigmaMxCoeff = -1, TauYCoeff = 0.5, TauTCoeff = 2 },
                new Fibre { SigmaNCoeff = 0.1, SigmaMxCoeff = 1, TauXCoeff = 0.5 });

            Assert.Equal(-40, c.MaxSigma, 9);
            Assert.Equal(0, c.MaxSigmaI);
            Assert.Equal(20, c.MaxTau, 9);
            Assert.Equal(0, c.MaxTauI);
            Assert.Equal(0.28, c.MaxTauSigma, 9);
            Assert.Equal(0, c.MaxTauSigmaI);
            Assert.Equal(10, c.MaxSantVenantTau, 9);
        }

        // a non-finite coefficient becomes 1e90: no force on it gives 0 (not NaN), a force a huge stress
        [Fact]
        public void NonFiniteCoefficientIsCapped()
        {
            var c = Calc(new InternalForce(0, 0, 0, 1, 0, 0), new Fibre { TauXCoeff = double.PositiveInfinity, TauTCoeff = double.NaN });

            Assert.Equal(0, c.TauY);
            Assert.Equal(1e90, c.TauT);
        }
    }
}
