/*
 * Builds the HTML report section for a CHN weld check from one weld result record. Butt welds are
 * handled first with a fixed info block and an early return, so only other welds reach the stress
 * formula. For those, an optional fire-design note comes first, then the combined-stress check,
 * then a detailing message if detailing failed. All text is read by key from the shared
 * explanations provider.
 */
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.Translations;

namespace PrideZa.Connections.Report.Formulas.CHN;

/// <summary>
/// Formulas generator for CHN weld code check.
/// </summary>
internal class WeldFormulasCHN : FormulasGenerator
{
    /// <summary>
    /// Localized text source for headers and explanations, set once by the constructor.
    /// </summary>
    private IExplanationsResourceProvider explanationsResourceProvider;
    
    public WeldFormulasCHN(
        IExplanationsResourceProvider explanationsResourceProvider)
        : base()
    {
        this.explanationsResourceProvider = explanationsResourceProvider;
    }

    /// <inheritdoc />
    public override string GetFormulas(IBaseCheckResData results)
    {
        // Null fails this pattern too, so any non-weld or null input throws instead of producing a
        // report.
        if (results is not WeldCheckResData checkResData)
        {
            throw new System.ArgumentException("Expected WeldCheckResData", nameof(results));
        }

        var texGenerator = new TexGenerator();

        // Tested before IsButtWeld so that a weld with both flags gets the may-fail text. Both
        // butt-weld paths return early and skip the detailing message.
        if (checkResData.IsButtWeldThatMayFail)
        {
            texGenerator.AddCalculationDescription(CommonFormulas.GetButtWeldThatMayFailFormulaInfo(explanationsResourceProvider));
            return texGenerator.GetHtmlContent();
        }

        if (checkResData.IsButtWeld)
        {
            texGenerator.AddCalculationDescription(CommonFormulas.GetButtWeldFormulaInfo(explanationsResourceProvider));
            return texGenerator.GetHtmlContent();
        }

        // Added before the resistance block so the fire note appears above the formula in the
        // output.
        if (checkResData.FireDesign)
        {
            // Display the fire design note for the weld
            texGenerator.AddCalculationDescription(CommonFormulas.GetFireDesignNoteForWelds(checkResData, this, explanationsResourceProvider));
        }

        texGenerator.AddCalculationDescription(GetWeldResistanceFormula(checkResData));
        

        // The detailing message is only reached for non-butt welds. It also requires a failed
        // status and a non-null weld detailing list.
        if (!checkResData.IsDetailingStatusOK && checkResData.DetailingChecksWeld != null)
        {
            texGenerator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(
                checkResData,
                InitializeDetailingCodeReference(),
                explanationsResourceProvider));
        }

        return texGenerator.GetHtmlContent();
    }

    private string GetWeldResistanceFormula(WeldCheckResData ctx)
    {
        string unitySign;
        // The combined stress is on the left, so a passing unity shows "<=". For example,
        // UnityCheckWeld 0.8 gives "σ_w <= f_f^w", and 1.05 shows ">".
        unitySign = ctx.UnityCheckWeld <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

        var formulasBlock = new FormulasBlock();
        formulasBlock.NewHeader(explanationsResourceProvider.GetString("WeldCheck"), CodeReferences.CHN.WeldRes);
        // The left value printed is the record's Fn and the right is Rnd. This method only formats
        // them and does not evaluate the square-root expression.
        formulasBlock.NewEquation(
            "\\sigma_w = \\sqrt{\\left( \\frac{\\sigma_f}{\\beta_f} \\right)^2 + \\tau_f^2} =",
            ToStr(ctx.Fn, ConverterType.Stress),
            StressUnitStr,
            unitySign,
            "f_f^w =",
            ToStr(ctx.Rnd, ConverterType.Stress),
            StressUnitStr);

        formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
        formulasBlock.AddNewExplanation("\\sigma_f =", ToStr(ctx.SigmaPerpendicular, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("SigmaW_CHN"));
        formulasBlock.AddNewExplanation("\\beta_f =", ToStr(ctx.BetaF_CHN, ConverterType.Unitless), null, explanationsResourceProvider.GetString("BetaF_CHN"));
        formulasBlock.AddNewExplanation("\\tau_f =", ToStr(ctx.Taux, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("TayF_CHN"));
        formulasBlock.AddNewExplanation("f_f^w =", ToStr(ctx.Rnd, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("Fw_CHN"));

        CommonFormulas.AddStresses(formulasBlock, ctx, this);
        formulasBlock.GetExplanations();

        return formulasBlock.GetFormulasBlock();
    }
}
