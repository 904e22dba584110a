/*
 * Writes two formula strings for one weld check result: one for the weld resistance and one for
 * the base metal resistance.
 */
using PrideZa.Connections.PresentationLogic.Formulas;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Formulas.AISC;

public interface IWeldFormulasGeneratorAISC
{
	string GetWeldResistanceFormula(WeldCheckResData ctx, IFormulaStringUtil us);

	string GetBaseMetalResistanceFormula(WeldCheckResData ctx, IFormulaStringUtil us);
}
