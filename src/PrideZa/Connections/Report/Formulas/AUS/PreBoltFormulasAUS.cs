/*
 * Produces the report formulas for a preloaded bolt under the Australian code: a slip check, then
 * a tension-shear interaction check, then a detailing message if detailing failed. Both checks use
 * the same phi (PhiBoltTensionShear) and the same slip resistance, so the interaction block
 * restates the slip-check values and can be read on its own. Each comparison sign is picked from a
 * precomputed unity or interaction value, not from comparing the printed numbers.
 */
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using System;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.SteelCommon.Translations;
using PrideZa.ReportTools;
using PrideZa.Connections.Report.FormulaHelpers;
using SyneLin.Connections.Data;
 

namespace PrideZa.Connections.Report.Formulas.AUS;

public class PreBoltFormulasAUS : FormulasGenerator
{
	private readonly IExplanationsResourceProvider _explanationsResourceProvider;

	public PreBoltFormulasAUS(IExplanationsResourceProvider explanationsResourceProvider)
	{
		_explanationsResourceProvider = explanationsResourceProvider;
	}

	private string GetBoltShearResistanceFormula(BoltCheckResData ctx)
	{
		// Resistance sits on the left, so the sign runs opposite to the unity check.
		// UnityCheckShear 0.8 prints ">=" and 1.05 prints "<"; a NaN value fails the test and
		// prints "<".
		string rel = ((ctx.UnityCheckShear <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
		FormulasBlock formulasBlock = new FormulasBlock();
		formulasBlock.NewHeader(_explanationsResourceProvider.GetString("SlipCheck"), CodeReferences.AUS.PreBoltTension);
		formulasBlock.NewEquation("\\phi V_{sf} = \\phi \\cdot \\mu \\cdot N_{ti} \\cdot k_h =", ToStr(ctx.BoltShearResistance, ConverterType.Force), ForceUnitStr, rel, "V_{sf}^* =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
		formulasBlock.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));
		formulasBlock.AddNewExplanation("\\mu =", ToStr(ctx.SlipCoeff, ConverterType.VLCF), null, _explanationsResourceProvider.GetString("mi"));
		formulasBlock.AddNewExplanation("N_{ti} =", ToStr(ctx.Nti, ConverterType.Force), ForceUnitStr, _explanationsResourceProvider.GetString("Nti"));
		formulasBlock.AddNewExplanation("k_h =", ToStr(ctx.CoeffKh, ConverterType.VLCF), null, _explanationsResourceProvider.GetString("Kh"));
		formulasBlock.AddNewExplanation("\\phi =", ToStr(ctx.PhiBoltTensionShear, ConverterType.VLCF), null, _explanationsResourceProvider.GetString("PhiTS"));
		formulasBlock.GetExplanations();
		formulasBlock.NewBlankLine();
		return formulasBlock.GetFormulasBlock();
	}

	private string GetInteractionTensionShearResistanceFormula(BoltCheckResData ctx)
	{
		// Here the ratio sum is on the left against 1, so 0.9 prints "<=" and 1.2 prints ">". The
		// negated test sends NaN to ">".
		string rel = ((!(ctx.InteractionTensionShear <= 1.0)) ? FormulasBlock.GetHTMLRel(">") : FormulasBlock.GetHTMLRel("<="));
		FormulasBlock formulasBlock = new FormulasBlock();
		formulasBlock.NewHeader(_explanationsResourceProvider.GetString("InterCheck"), CodeReferences.AUS.PreBoltShear);
		formulasBlock.NewEquation("\\left(\\frac{V_{sf}^*}{\\phi V_{sf}}\\right) + \\left(\\frac{N_{tf}^*}{\\phi N_{tf}}\\right) =", ToStr(ctx.InteractionTensionShear, ConverterType.VLCF), null, rel, null, ToStr(1.0, true));
		formulasBlock.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));
		formulasBlock.AddNewExplanation("V_{sf}^* =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr, _explanationsResourceProvider.GetString("ShearForceDesigned"));
		formulasBlock.AddNewExplanation("\\phi V_{sf} =", ToStr(ctx.BoltShearResistance, ConverterType.Force), ForceUnitStr, _explanationsResourceProvider.GetString("Vsf"));
		formulasBlock.AddNewExplanation("N_{tf}^* =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr, _explanationsResourceProvider.GetString("Nf_AUS"));
		// Tension capacity is shown as the bolt pretension N_ti, the same value used in the slip
		// equation.
		formulasBlock.AddNewExplanation("N_{tf} = N_{ti} =", ToStr(ctx.Nti, ConverterType.Force), ForceUnitStr, _explanationsResourceProvider.GetString("Ntf"));
		formulasBlock.AddNewExplanation("\\phi =", ToStr(ctx.PhiBoltTensionShear, ConverterType.VLCF), null, _explanationsResourceProvider.GetString("PhiTS"));
		formulasBlock.GetExplanations();
		formulasBlock.NewBlankLine();
		return formulasBlock.GetFormulasBlock();
	}

	public override string GetFormulas(IBaseCheckResData results)
	{
		// Null or a non-bolt result throws before any HTML is built.
		if (!(results is BoltCheckResData ctx))
		{
			throw new ArgumentException("Expected BoltCheckResData", "results");
		}
		TexGenerator texGenerator = new TexGenerator();
		texGenerator.AddCalculationDescription(GetBoltShearResistanceFormula(ctx));
		texGenerator.AddCalculationDescription(GetInteractionTensionShearResistanceFormula(ctx));
		// Both conditions must hold, so a failed detailing status with a null DetailingChecksBolt
		// adds nothing.
		if (!ctx.IsDetailingStatusOK && ctx.DetailingChecksBolt != null)
		{
			texGenerator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(ctx, InitializeDetailingCodeReference(), _explanationsResourceProvider));
		}
		return texGenerator.GetHtmlContent();
	}
}
