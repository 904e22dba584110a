using ConModeler.Report.HtmlReport.Resources.CodeReferences;

namespace PrideZa.ConnectionBasicTypes.BasicTypesHelpers
{
	/// <summary>
	/// The codes a steel fire check cites for the material degradation and for the fire curves: the EN
	/// and CSA S16 code references where they hold one, else the American code's name.
	/// </summary>
	public static class FireDesignHelper
	{
		public static string GetSteelMaterialDegradationCodeReferenceEuropean() => EN.MaterialDegradation;

		public static string GetSteelMaterialDegradationCodeReferenceAmerican() => "AISC 360 – Appendix 4";

		public static string GetSteelMaterialDegradationCodeReferenceCanadian() => CSA_S16_19.MaterialDegradation;

		public static string GetFireCurveTypeCodeReferenceEuropean() => EN.FireCurveType;

		public static string GetFireCurveTypeCodeReferenceAmerican() => "ASTM E119";
	}
}
