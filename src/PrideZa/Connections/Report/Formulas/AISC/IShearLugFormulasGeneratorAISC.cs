/*
 * Writes two shear lug formulas, bearing capacity and breakout check, from the same
 * BasePlateShearCheckResData that the base plate shear resistance formula uses.
 */
using PrideZa.Connections.PresentationLogic.Formulas;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Formulas.AISC;

public interface IShearLugFormulasGeneratorAISC
{
	string GetBearingCapacityFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S);

	string GetShearLugBreakoutCheckFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S);
}
