using System.Globalization;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Providers;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;

namespace Tests.Report
{
    // report writers' string provider for tests: values as [value], clauses as {ReferenceName},
    // resource texts as their keys
    internal sealed class FormulaTestUnits : IFormulaStringUtil, ICodeReferenceProvider, IExplanationsResourceProvider, ICheckResultDetailsResourceProvider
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
        public string ToStr(double value, ConverterType converterType) => ToStr(value);
        public string GetCodeReferenceString(string codeReferenceString, params string[] translatedSpecifications) => null;
        public string GetExplanationWithCodeReference(string explanationString, string codeReferenceString, params string[] translatedSpecifications) => explanationString;
        public string GetExplanationSupplementedByCodeReference(string explanation, string codeReference) => explanation + " " + codeReference;
        public string GetSteel(ReferenceSteel reference) => "{" + reference + "}";
        public string GetConcrete(ReferenceConcrete reference) => "{" + reference + "}";
        public string GetCommon(ReferenceCommon reference) => "{" + reference + "}";
        public string GetString(string key) => key;
    }
}
