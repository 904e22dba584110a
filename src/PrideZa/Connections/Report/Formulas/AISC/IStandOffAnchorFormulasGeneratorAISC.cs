/*
 * Declares the contract for building report blocks for stand-off anchor checks: compression,
 * tension, bending and shear resistance, plus steel and concrete interaction. Each method takes
 * one bolt check result and a formatting utility, and returns one block as a string.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.ReportTools;
using GALVENO.StructModel.CodeEditions;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;

namespace PrideZa.Connections.Report.Formulas.AISC
{
	/// <summary>
	/// StandOffAnchorFormulasLRFD in this document implements this interface.
	/// </summary>
	public interface IStandOffAnchorFormulasGeneratorAISC
	{
		string GetStandOffAnchorAxialCompressionCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S);
		string GetStandOffAnchorAxialTensileCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S);
		string GetStandOffAnchorBendingCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S);
		string GetStandOffAnchorShearCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S);
		string GetStandoffConcreteLinearInteractionFormula(BoltCheckResData ctx, IFormulaStringUtil S);
		string GetStandoffSteelLinearInteractionFormula(BoltCheckResData ctx, IFormulaStringUtil S);
	}
}
