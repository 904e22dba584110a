/*
 * Supplies tension and shear resistance formula strings for slip-resistant bolts, taking the same
 * BoltCheckResData as the ordinary bolt formula generator.
 */
using PrideZa.Connections.PresentationLogic.Formulas;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Formulas.AISC;

public interface ISlipResistantBoltFormulasGeneratorAISC
{
	string GetBoltTensileResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us);

	string GetBoltShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us);
}
