/*
 * Renders formula strings for stand-off anchors from a bolt check result. There are four capacity
 * formulas: axial tension, axial compression, shear and bending. Two linear interaction formulas
 * follow, one for steel and one for concrete. The steel interaction names its IFormulaStringUtil
 * S, while every other member names it us.
 */
using PrideZa.Connections.PresentationLogic.Formulas;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Formulas.AISC;

public interface IStandOffAnchorFormulasGeneratorAISC
{
	string GetStandOffAnchorAxialTensileCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil us);

	string GetStandOffAnchorAxialCompressionCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil us);

	string GetStandOffAnchorShearCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil us);

	string GetStandOffAnchorBendingCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil us);

	string GetStandoffSteelLinearInteractionFormula(BoltCheckResData ctx, IFormulaStringUtil S);

	string GetStandoffConcreteLinearInteractionFormula(BoltCheckResData ctx, IFormulaStringUtil us);
}
