using System.Globalization;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Formulas.AISC;
using PrideZa.Connections.Report.Providers;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using SyneLin.Connections.Data;
using Xunit;

namespace Tests.Report
{
    public class PlateFormulasTests
    {
        // values shown as [value], stresses in MPa
        private sealed class Units : IFormulaStringUtil, ICodeReferenceProvider
        {
            public string ForceUnitStr { get; set; }
            public string MomentUnitStr { get; set; }
            public string StressUnitStr { get; set; }
            public string LengthUnitStr { get; set; }
            public string Length3UnitStr { get; set; }
            public string Length4UnitStr { get; set; }
            public string AreaUnitStr { get; set; }
            public string AngleUnitStr { get; set; }
            public string AxialStiffnessUnitStr { get; set; }
            public string TemperatureUnitStr { get; set; }
            public string GeometryLengthUnitStr { get; set; }
            public string MassToVolumeUnitStr { get; set; }
            public string ShortTimeUnitStr { get; set; }
            public string ThicknessUnitStr { get; set; }
            public ICodeReferenceProvider CodeReferenceProvider { get => this; set { } }
            public IUnitConverterWrapper UnitConverterWrapper => null;
            public string CheckValueUnitStr => null;
            public string ToStr(double value, bool rounding = true) => "[" + value.ToString(CultureInfo.InvariantCulture) + "]";
            public string ToStr(double value, ConverterType converterType) => ToStr(converterType == ConverterType.Stress ? value / 1e6 : value);
            public string GetCodeReferenceString(string codeReferenceString, params string[] translatedSpecifications) => null;
            public string GetExplanationWithCodeReference(string explanationString, string codeReferenceString, params string[] translatedSpecifications) => explanationString;
            public string GetExplanationSupplementedByCodeReference(string explanation, string codeReference) => explanation;
            public string GetSteel(ReferenceSteel reference) => null;
            public string GetConcrete(ReferenceConcrete reference) => null;
            public string GetCommon(ReferenceCommon reference) => null;
        }

        private sealed class Texts : IExplanationsResourceProvider
        {
            public string GetString(string key) => key;
        }

        // at elevated temperature the AISC report shows Fp(T) = kp Fy with the ambient Fy got back from
        // the stored reduced one, Fy = Fy(T) / ky, in both design methods
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void FireProportionalLimitUsesTheAmbientYieldStrength(bool lrfd)
        {
            var plate = new PlateCheckResData { MaterialFy = 125e6, ReductionFactorKyTheta = 0.5, ReductionFactorKpTheta = 0.25 };
            IPlatesFormulasGeneratorAISC formulas = lrfd ? new PlateFormulasLRFD(new Texts()) : new PlateFormulasASD(new Texts());

            string html = formulas.GetDesignValuesFormulasForFire(plate, new Units());

            Assert.Matches(@"F_\{p\}\(T\) = k_\{p\} F_\{y\} =\s*\[62\.5\]", html);   // 0.25 * 125 / 0.5
            Assert.Matches(@"F_\{y\} =\s*\[250\]", html);                               // 125 / 0.5
        }

        // LRFD design values: phi Fy with phi, or for a dissipative item the expected Ry Fy with Ry
        [Fact]
        public void DissipativeItemShowsExpectedYieldStrength()
        {
            var plate = new PlateCheckResData { MaterialFy = 355e6, MaterialDesignFy = 319.5e6, MaterialSafetyFactor = 0.9, MaterialFyForCapacityDesign = 390.5e6, OverstrengthFactor = 1.1 };
            var formulas = new PlateFormulasLRFD(new Texts());

            string html = formulas.GetDesignYieldStrengthFormula(plate, new Units());
            Assert.Matches(@"\\phi F_\{y\} =\s*\[319\.5\]", html);
            Assert.Matches(@"\\phi =\s*\[0\.9\]", html);

            plate.IsDissipativeItem = true;
            html = formulas.GetDesignYieldStrengthFormula(plate, new Units());
            Assert.Matches(@"R_\{y\} F_\{y\} =\s*\[390\.5\]", html);
            Assert.Matches(@"R_\{y\} =\s*\[1\.1\]", html);
            Assert.DoesNotMatch(@"\\phi", html);
        }
    }
}
