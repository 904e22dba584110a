using PrideZa.ConnectionBasicTypes;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;

namespace PrideZa.Connections.PresentationLogic.Formulas
{
	/// <summary>
	/// The formula string interface of PrideZa.ConnectionBasicTypes as the report's formulas read it:
	/// with the thickness unit and the code reference provider of the generator.
	/// </summary>
	public interface IFormulaStringUtil : PrideZa.ConnectionBasicTypes.Check.Formulas.IFormulaStringUtil
	{
		string ThicknessUnitStr { get; set; }

		ICodeReferenceProvider CodeReferenceProvider { get; set; }

		IUnitConverterWrapper UnitConverterWrapper { get; }

		string CheckValueUnitStr { get; }

		string GetExplanationSupplementedByCodeReference(string explanation, string codeReference);
	}
}
