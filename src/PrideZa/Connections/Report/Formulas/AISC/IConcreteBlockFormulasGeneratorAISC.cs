/*
 * Writes the compressive resistance formula for one concrete block check result as a string, using
 * the given IFormulaStringUtil.
 */
using PrideZa.Connections.PresentationLogic.Formulas;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Formulas.AISC;

public interface IConcreteBlockFormulasGeneratorAISC
{
	string GetConcreteBlockCompressiveResistanceFormula(ConcreteBlockCheckResData ctx, IFormulaStringUtil us);
}
