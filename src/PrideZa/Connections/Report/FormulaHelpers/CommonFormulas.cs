/*
 * Builds report text for connection check results: notes, warnings and formula blocks for welds,
 * bolts, anchors and concrete blocks. Most string-returning methods create a FormulasBlock, fill
 * it with text looked up by key in a resource provider, and return the rendered block from
 * GetFormulasBlock. The two concrete-block notes instead append to a block the caller passes in
 * and return that block's rendered text. The Add... methods return nothing and append a message to
 * a caller-owned failingInfo list only when a condition on the check context holds. All members
 * are static, and the class keeps no state between calls.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin;
using SyneLin.Connections.Data;
using SyneLin.WsBase;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Helpers;
using PrideZa.ReportTools;

using SyneLin.ConnectionCalculator.FireDesign;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PrideZa.Connections.Report.FormulaHelpers;

using System.Resources;

using PrideZa.Connections.Report.FormulaHelpers.CheckProviders;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;

using PrideZa.SteelCommon.Translations.Explanations;

internal static class CommonFormulas
{
    internal static string GetButtWeldFormulaInfo(IExplanationsResourceProvider explanationsResourceProvider)
    {
        FormulasBlock formulasBlock = new FormulasBlock();
        formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("ButtWeldInfo"), true);
        return formulasBlock.GetFormulasBlock();
    }

    /// <summary>
    /// Joins the plain butt weld note and the may-fail sentence with one space, so both appear in a
    /// single paragraph of one block.
    /// </summary>
    internal static string GetButtWeldThatMayFailFormulaInfo(IExplanationsResourceProvider explanationsResourceProvider)
    {
        FormulasBlock formulasBlock = new FormulasBlock();
        formulasBlock.NewPlainHtml(string.Join(" ", [explanationsResourceProvider.GetString("ButtWeldInfo"), explanationsResourceProvider.GetString("ButtWeldInfoMayFail")]), true);
        return formulasBlock.GetFormulasBlock();
    }

    /// <summary>
    /// Returns a plain string rather than a rendered formula block: three sentences joined with
    /// single spaces.
    /// </summary>
    internal static string GetWarningForBoltsInBending(IConnectionChecksResourceProvider connectionChecksResourceProvider)
    {
        return string.Join(" ", connectionChecksResourceProvider.GetString("ThereIsGapBetweenConnectedPlates"),
            connectionChecksResourceProvider.GetString("BendingInBoltsIsNotConsideredInNumericalModelAndPlatesAreNotClamped"),
            connectionChecksResourceProvider.GetString("ProvidedResistancesOfBoltsInShearAndPlatesInBearingMayBeIncorrect"));
    }
    /// <summary>
    /// Differs from the method above only in its last sentence, which speaks of bolt shear
    /// resistances and leaves out plate bearing.
    /// </summary>
    internal static string GetWarningForBoltsInBendingAISC(IConnectionChecksResourceProvider connectionChecksResourceProvider)
    {
        return string.Join(" ", connectionChecksResourceProvider.GetString("ThereIsGapBetweenConnectedPlates"),
            connectionChecksResourceProvider.GetString("BendingInBoltsIsNotConsideredInNumericalModelAndPlatesAreNotClamped"),
            connectionChecksResourceProvider.GetString("ProvidedResistancesOfBoltsInShearMayBeIncorrect"));
    }

    /// <summary>
    /// Appends to the caller's block and only when the ShowCalcDetails user mode is on; otherwise
    /// the block is left untouched. Tauy is shown as the perpendicular shear stress and Taux as the
    /// parallel one.
    /// </summary>
    internal static void AddStresses(FormulasBlock formulasBlock, WeldCheckResData ctx, IFormulaStringUtil s)
    {
        if (SharedAppData.IsAppUserMode(AppUserModeType.ShowCalcDetails))
        {
            formulasBlock.AddNewExplanation(@"\sigma_{\perp} = ", s.ToStr(ctx.SigmaPerpendicular, ConverterType.Stress), s.StressUnitStr, string.Empty);
            formulasBlock.AddNewExplanation(@"\tau_{\perp} = ", s.ToStr(ctx.Tauy, ConverterType.Stress), s.StressUnitStr, string.Empty);
            formulasBlock.AddNewExplanation(@"\tau_{\parallel} = ", s.ToStr(ctx.Taux, ConverterType.Stress), s.StressUnitStr, string.Empty);
        }
    }

    /// <summary>
    /// Renders one sentence with two inline equations: the weld reduction factor k_w,θ, which has
    /// no unit (empty string), and the fire temperature θ with the temperature unit.
    /// </summary>
    internal static string GetFireDesignNoteForWelds(WeldCheckResData ctx, IFormulaStringUtil s, IExplanationsResourceProvider explanationsResourceProvider)
    {
        FormulasBlock formulasBlock = new FormulasBlock();
        formulasBlock.NewSentenceWith2Equations(explanationsResourceProvider.GetString("AllChecksReduced"), @"k_{w,\theta} =", s.ToStr(ctx.kwTheta, ConverterType.Const), string.Empty, explanationsResourceProvider.GetString("DueToIncrTemp"), @" \theta =", s.ToStr(ctx.FireTemperature, ConverterType.Temperature), s.TemperatureUnitStr);
        return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Same layout as the weld note, but the factor shown is k_b,θ taken from the bolt result.
    /// </summary>
    internal static string GetFireDesignNoteForBolts(BoltCheckResData ctx, IFormulaStringUtil s, IExplanationsResourceProvider explanationsResourceProvider)
    {
        FormulasBlock formulasBlock = new FormulasBlock();
        formulasBlock.NewSentenceWith2Equations(explanationsResourceProvider.GetString("AllChecksReduced"), @"k_{b,\theta} =", s.ToStr(ctx.kbTheta, ConverterType.Const), string.Empty, explanationsResourceProvider.GetString("DueToIncrTemp"), @" \theta =", s.ToStr(ctx.FireTemperature, ConverterType.Temperature), s.TemperatureUnitStr);
        return formulasBlock.GetFormulasBlock();
    }

    /// <summary>
    /// Adds a blank line and the note to the caller's block, then returns that block's rendered
    /// text.
    /// </summary>
    internal static string GetNoteThatConcreteBlockCheckWasNotPerformedDueToZeroEffectiveArea(FormulasBlock formulasBlock, IExplanationsResourceProvider explanationsResourceProvider)
    {
        formulasBlock.NewBlankLine();
        formulasBlock.NewSimpleNote(explanationsResourceProvider.GetString("EffectiveAreaIsZero"));
        return formulasBlock.GetFormulasBlock();
    }

    internal static string GetNoteThatConcreteBlockCheckWasNotPerformedDueToZeroStressAreas(FormulasBlock formulasBlock, IExplanationsResourceProvider explanationsResourceProvider)
    {
        formulasBlock.NewBlankLine();
        formulasBlock.NewSimpleNote(explanationsResourceProvider.GetString("CrtCheckFailSupportArea"));
        return formulasBlock.GetFormulasBlock();
    }

    /// <summary>
    /// Only delegates; the rule for what counts as zero stress areas lives in
    /// ConcreteBlockCheckResultsHelper.
    /// </summary>
    internal static bool HasConcreteBlockZeroStressAreas(IConcreteBlockCheckResData ctx)
    {
        return ConcreteBlockCheckResultsHelper.HasConcreteBlockZeroStressAreas(ctx);
    }

    /// <summary>
    /// The list starts with the base sentence about interacting anchor grids, and one sentence is
    /// added for each failure mode that the helper says was not checked.
    /// </summary>
    internal static void AddMessageThatAnchorInteractsWithAnchorsOfAnotherBasePlate(List<string> failingInfo, BoltCheckResData ctx, IExplanationsResourceProvider explanationsResourceProvider)
    {
        List<string> anchorsDoubtInfo =
        [
            explanationsResourceProvider.GetString("BasePlateAnchorGridsInteractWithEachOther")
        ];
        if (AnchorCheckResultsHelper.ShouldShowBreakoutInTensionAndConcretePryoutWarning(ctx))
        {
            anchorsDoubtInfo.Add(explanationsResourceProvider.GetString("ConcreteBreakoutInTensionAndConcretePryoutAreNotChecked"));
        }

        if (AnchorCheckResultsHelper.ShouldShowConcreteEdgeFailureWarning(ctx))
        {
            anchorsDoubtInfo.Add(explanationsResourceProvider.GetString("ConcreteEdgeFailureIsNotChecked"));
        }

        // Count > 1 means at least one unchecked-mode sentence was added; if neither applies,
        // nothing is added to failingInfo, not even the base sentence. Example: only the edge
        // warning applies, giving 2 items, so the message is the base sentence, a space, the edge
        // sentence, then "<br/>(" + bulletin reference + ")".
        if (anchorsDoubtInfo.Count > 1)
        {
            string messageThatResultsFroAnchorsMightBeIncorrect = String.Join(" ", anchorsDoubtInfo) + "<br/>(" + explanationsResourceProvider.GetString("CEB_FIB_Bulletin58_interactingAnchors")  + ")";
            failingInfo.Add(messageThatResultsFroAnchorsMightBeIncorrect);
        }
    }

    /// <summary>
    /// Adds the tension cone message only when ConcreteConeCheckInTensionFailed is set; otherwise
    /// failingInfo is unchanged.
    /// </summary>
    internal static void AddMessageThatConeCheckInTensionFailed(List<string> failingInfo, IAnchorFormulasContext ctx, IExplanationsResourceProvider explanationsResourceProvider)
    {
        if (ctx.ConcreteConeCheckInTensionFailed)
        {
            failingInfo.Add(explanationsResourceProvider.GetString("ConcreteConeCheckInTensionFailed"));
        }
    }

    /// <summary>
    /// Adds its message only when ConcreteConeCheckInShearFailed is set.
    /// </summary>
    internal static void AddMessageThatEdgeCheckInShearFailed(List<string> failingInfo, IAnchorFormulasContext ctx, IExplanationsResourceProvider explanationsResourceProvider)
    {
        if (ctx.ConcreteConeCheckInShearFailed)
        {
            failingInfo.Add(explanationsResourceProvider.GetString("ConcreteConeCheckInShearFailed"));
        }
    }

    /// <summary>
    /// The message is the differing-types text, a line break, and the bulletin reference in
    /// parentheses. codeReference is appended on a further line only when it is neither null nor
    /// empty.
    /// </summary>
    internal static void AddMessageThatAnchorsAreOfDifferentTypes(List<string> failingInfo, IAnchorFormulasContext ctx, string codeReference, IExplanationsResourceProvider explanationsResourceProvider)
    {
        if (!ctx.AreBasePlatesAnchorsOfSameType)
        {
            string basePlateMessage = $"{explanationsResourceProvider.GetString("AnchorBasePlatesDiffTypesInfo")}<br/>" + 
                                      $"({explanationsResourceProvider.GetString("CEB_FIB_Bulletin58_sameTypeAnchors")})";
            if (!string.IsNullOrEmpty(codeReference))
                basePlateMessage = basePlateMessage + "<br/>(" + codeReference + ")";

            failingInfo.Add(basePlateMessage);
        }
    }

    /// <summary>
    /// A null anchorIDs gives an empty label sequence, so the result is just note followed by one
    /// space. Example: ids {1, 3} give note + " " + AnchorLabel + "1, " + AnchorLabel + "3".
    /// </summary>
    internal static string GetNoteForGroupOfAnchors(string note, IEnumerable<int> anchorIDs)
    {
        IEnumerable<string>? anchorLabels = anchorIDs?.Select(x => ConnectionBasicConstants.AnchorLabel + x.ToString());
        anchorLabels ??= [];
        IEnumerable<string> anchorNotes = anchorLabels;
        return note + " " + string.Join(", ", anchorNotes);
    }

    /// <summary>
    /// The two overloads build the same info object and differ only in the source that resolves
    /// code references when it renders.
    /// </summary>
    internal static string GetSupplementaryReinforcementInfo(IAnchorFormulasContext ctx, IFormulaStringUtil formulaStringUtil,
        ResourceManager codeReferenceManager, IExplanationsResourceProvider explanationsResourceProvider)
    {
        var info = GetAnchorageSupplementaryReinforcementInfo(ctx, formulaStringUtil, explanationsResourceProvider);
        return info.GetInfoFormula(codeReferenceManager);
    }

    internal static string GetSupplementaryReinforcementInfo(IAnchorFormulasContext ctx, IFormulaStringUtil formulaStringUtil,
        ICodeReferenceProvider codeReferenceProvider, IExplanationsResourceProvider explanationsResourceProvider)
    {
        var info = GetAnchorageSupplementaryReinforcementInfo(ctx, formulaStringUtil, explanationsResourceProvider);
        return info.GetInfoFormula(codeReferenceProvider);
    }

    /// <summary>
    /// Both integral forces are formatted with the ToStr overload that takes no converter type,
    /// then passed along with the force unit string and the cone breakout check type.
    /// </summary>
    private static AnchorageSupplementaryReinforementInfo GetAnchorageSupplementaryReinforcementInfo(IAnchorFormulasContext ctx, IFormulaStringUtil formulaStringUtil,
        IExplanationsResourceProvider explanationsResourceProvider)
    {
        string nForce = formulaStringUtil.ToStr(ctx.IntegralNormalForce);
        string vForce = formulaStringUtil.ToStr(ctx.IntegralShearForce);
        return new AnchorageSupplementaryReinforementInfo(nForce, vForce, formulaStringUtil.ForceUnitStr, ctx.ConeBreakoutCheckType, explanationsResourceProvider);
    }
}
