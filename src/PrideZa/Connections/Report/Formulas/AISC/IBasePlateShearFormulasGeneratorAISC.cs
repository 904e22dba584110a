/*
 * Builds the base plate shear resistance formula as a string from one shear check result, writing
 * it through the supplied IFormulaStringUtil named S.
 */
using PrideZa.Connections.PresentationLogic.Formulas;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Formulas.AISC;

public interface IBasePlateShearFormulasGeneratorAISC
{
	string GetBasePlateShearResistanceFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S);
}
