/*
 * Produces formula strings for one bolt check result: bearing, shear, tension and the combined
 * tension-shear interaction, each written through the IFormulaStringUtil passed as us.
 */
using PrideZa.Connections.PresentationLogic.Formulas;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Formulas.AISC;

public interface IBoltFormulasGeneratorAISC
{
	string GetBoltBearingResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us);

	string GetBoltShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us);

	string GetBoltTensileResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us);

	/// <summary>
	/// Takes the same BoltCheckResData as the three single-action formulas, so one check result
	/// feeds all four strings.
	/// </summary>
	string GetInteractionTensionShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us);
}
