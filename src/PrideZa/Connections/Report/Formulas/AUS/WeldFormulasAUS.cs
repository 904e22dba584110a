/*
 * Writes the report formulas for a weld under the Australian code. Butt welds return fixed
 * informational text at once, and the one that may fail is tested first. Fillet-type welds get an
 * optional fire-design note, then the resistance block that compares capacity per unit length with
 * the applied force, then a detailing message when detailing failed.
 */
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using System;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.SteelCommon.Translations;
using PrideZa.ReportTools;
using SyneLin.Connections.Data;

namespace PrideZa.Connections.Report.Formulas.AUS;

public class WeldFormulasAUS : FormulasGenerator
{
	private readonly IExplanationsResourceProvider _explanationsResourceProvider;

	public WeldFormulasAUS(IExplanationsResourceProvider explanationsResourceProvider)
	{
		_explanationsResourceProvider = explanationsResourceProvider;
	}

	private string GetWeldResistanceFormula(WeldCheckResData ctx)
	{
		// Capacity is on the left, so UnityCheckWeld 0.7 prints ">=" and 1.1 prints "<".
		string rel = ((ctx.UnityCheckWeld <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
		FormulasBlock formulasBlock = new FormulasBlock();
		formulasBlock.NewHeader(_explanationsResourceProvider.GetString("WeldCheck"), CodeReferences.AUS.WeldRes);
		// The 0.6 goes through ToStr so it follows the report's number format, and both sides use
		// force per length so they can be compared directly.
		formulasBlock.NewEquation("\\phi v_w = \\phi \\cdot" + ToStr(0.6, true) + "\\cdot f_{uw} \\cdot t_t =", ToStr(ctx.Rnd, ConverterType.ForcePerLength), ForcePerLengthUnitStr, rel, "v_w^* =", ToStr(ctx.Fn, ConverterType.ForcePerLength), ForcePerLengthUnitStr);
		formulasBlock.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));
		formulasBlock.AddNewExplanation("\\phi =", ToStr(ctx.PhiW, ConverterType.VLCF), null, _explanationsResourceProvider.GetString("phiWresFactor"));
		formulasBlock.AddNewExplanation("f_{uw} =", ToStr(ctx.Fuw, ConverterType.Stress), StressUnitStr, _explanationsResourceProvider.GetString("Fuw"));
		formulasBlock.AddNewExplanation("t_t =", ToStr(ctx.Thickness, ConverterType.Length), ThicknessUnitStr, _explanationsResourceProvider.GetString("Th"));
		// Fn is converted here as ForcePerLength, as in the equation above.
		formulasBlock.AddNewExplanation("v_w^* =", ToStr(ctx.Fn, ConverterType.ForcePerLength), ForcePerLengthUnitStr, _explanationsResourceProvider.GetString("VwUnitForce"));
		// Called before GetExplanations, so whatever it adds to the block stays inside this block.
		CommonFormulas.AddStresses(formulasBlock, ctx, this);
		formulasBlock.GetExplanations();
		return formulasBlock.GetFormulasBlock();
	}

	public override string GetFormulas(IBaseCheckResData results)
	{
		if (!(results is WeldCheckResData weldCheckResData))
		{
			throw new ArgumentException("Expected WeldCheckResData", "results");
		}
		TexGenerator texGenerator = new TexGenerator();
		// A weld with both butt flags gets only this text, and each early return skips the fire
		// note, the resistance block and the detailing message.
		if (weldCheckResData.IsButtWeldThatMayFail)
		{
			texGenerator.AddCalculationDescription(CommonFormulas.GetButtWeldThatMayFailFormulaInfo(_explanationsResourceProvider));
			return texGenerator.GetHtmlContent();
		}
		if (weldCheckResData.IsButtWeld)
		{
			texGenerator.AddCalculationDescription(CommonFormulas.GetButtWeldFormulaInfo(_explanationsResourceProvider));
			return texGenerator.GetHtmlContent();
		}
		if (weldCheckResData.FireDesign)
		{
			// The fire note goes before the resistance block so it comes first in the HTML.
			texGenerator.AddCalculationDescription(CommonFormulas.GetFireDesignNoteForWelds(weldCheckResData, this, _explanationsResourceProvider));
		}
		texGenerator.AddCalculationDescription(GetWeldResistanceFormula(weldCheckResData));
		// Same rule as for bolts: the message needs both a failed status and a non-null
		// DetailingChecksWeld.
		if (!weldCheckResData.IsDetailingStatusOK && weldCheckResData.DetailingChecksWeld != null)
		{
			texGenerator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(weldCheckResData, InitializeDetailingCodeReference(), _explanationsResourceProvider));
		}
		return texGenerator.GetHtmlContent();
	}
}
