/*
 * Gives two formula strings for one plate check result: the design yield strength, and the design
 * values used for fire.
 */
using PrideZa.Connections.PresentationLogic.Formulas;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Formulas.AISC;

public interface IPlatesFormulasGeneratorAISC
{
	string GetDesignYieldStrengthFormula(PlateCheckResData ctx, IFormulaStringUtil formulasGenerator);

	string GetDesignValuesFormulasForFire(PlateCheckResData ctx, IFormulaStringUtil formulasGenerator);
}
