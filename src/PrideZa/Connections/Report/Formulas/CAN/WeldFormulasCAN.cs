/*
 * Builds the HTML report section for a weld check under the CAN code from a WeldCheckResData
 * result. GetFormulas looks at butt welds first. A butt weld that may fail, or any other butt
 * weld, gets a single informational block, and the method returns at once. Otherwise an optional
 * fire-design note comes first, then either the PJP or the fillet weld resistance block, then the
 * base-metal block when BaseMetalCapacity is set, and last a detailing message when detailing
 * failed. All blocks only format values already stored in the result.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using System;

namespace PrideZa.Connections.Report.Formulas.CAN
{
    /// <summary>
    /// Class to generate Weld formulas CAN code.
    /// </summary>
    public class WeldFormulasCAN : FormulasGenerator
    {
        /// <summary>
        /// Localized text source for the builders. It is also handed to CommonFormulas and to the
        /// detailing message factory.
        /// </summary>
        private IExplanationsResourceProvider mResourceProvider;

        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="WeldFormulasCAN"/> class.
        /// </summary>
        /// <param name="explanationsResourceProvider">provides explanations.</param>
        public WeldFormulasCAN(IExplanationsResourceProvider explanationsResourceProvider)
        {
            mResourceProvider = explanationsResourceProvider;
        }
        #endregion

        #region Formulas

        /// <summary>
        /// Fillet weld block: V_r is shown with or without the directional strength term, followed
        /// by a "Where" list. That list includes θ only in the directional case and ends with a
        /// nested explanation of M_w and the shared stress entries.
        /// </summary>
        private string GetWeldResistanceForFilletWeldFormula(WeldCheckResData ctx)
        {
            // The sign comes from the weld unity check: 0.7 prints V_r ≥ F_w, and 1.1 prints V_r <
            // F_w.
            string checkSignWSFPW = (ctx.UnityCheckWeld <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(mResourceProvider.GetString("WeldCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.S82));

            // Only the formula text differs between the two branches, and both print
            // ctx.WeldResistance. The shown formula therefore matches the value only when this
            // flag reflects how that value was obtained.
            if (ctx.UseDirectionalStrengthIncrease)
            {
                formulasBlock.NewEquation(
                        @"V_r =" + ToStr(0.67, true) + @"\cdot \phi_w \cdot A_w \cdot X_u \cdot (1 +" + ToStr(0.5, true) + @"\cdot {\sin}^{" + ToStr(1.5, true) + @"} \theta) \cdot M_w =",
                        ToStr(ctx.WeldResistance, SyneLin.Connections.Data.ConverterType._6_100), ForceUnitStr,
                        checkSignWSFPW,
                        @"F_w =", ToStr(ctx.Fn, SyneLin.Connections.Data.ConverterType._6_100), ForceUnitStr);
            }
            else
            {
                formulasBlock.NewEquation(
                        @"V_r =" + ToStr(0.67, true) + @"\cdot \phi_w \cdot A_w \cdot X_u \cdot M_w =",
                        ToStr(ctx.WeldResistance, SyneLin.Connections.Data.ConverterType._6_100), ForceUnitStr,
                        checkSignWSFPW,
                        @"F_w =", ToStr(ctx.Fn, SyneLin.Connections.Data.ConverterType._6_100), ForceUnitStr);
            }

            formulasBlock.NewPlainHtml(mResourceProvider.GetString("Where"));
            formulasBlock.AddNewExplanation(@"\phi_w =", ToStr(ctx.PhiW, SyneLin.Connections.Data.ConverterType._0_101), null, mResourceProvider.GetString("phiWcapacityFactor"));
            formulasBlock.AddNewExplanation(@"A_w =", ToStr(ctx.WeldElemArea, SyneLin.Connections.Data.ConverterType._4_100), AreaUnitStr, mResourceProvider.GetString("Aw_AM"));
            formulasBlock.AddNewExplanation(@"X_u =", ToStr(ctx.Xu, SyneLin.Connections.Data.ConverterType._8_50_), StressUnitStr, mResourceProvider.GetString("Xu"));

            if (ctx.UseDirectionalStrengthIncrease)
            {
                // θ is listed only when the directional term appears in the formula, because both
                // places test the same flag.
                formulasBlock.AddNewExplanation(@"\theta =", ToStr(ctx.Theta1Weld, SyneLin.Connections.Data.ConverterType._5_1000), AngleUnitStr, mResourceProvider.GetString("thetaWeld_FromForceLine"));
            }

            // The M_w explanation is built as nested HTML. A header text is followed by a list
            // holding the single-orientation case (M_w = 1.0) and the multiple-orientation ratio,
            // whose θ_1 and θ_2 items sit in a sub-list.
            string singleOrientationDetailMessage = FormulasBlock.GetNewExplanation(@"M_w =" + ToStr(1.0, true), null, null, mResourceProvider.GetString("MwSingleOrient"), isForRightSide: true);

            // The lower-cased "Where" text is appended to the MwMultipleOrient text, so the
            // θ_1/θ_2 sub-list reads as its continuation.
            string multOrientMw =
                 FormulasBlock.GetNewExplanation(
                     @"M_w = \frac{" + ToStr(0.85, true) + @" + \theta_1 / 600}{" + ToStr(0.85, true) + @" + \theta_2 / 600}",
                     null, null,
                     mResourceProvider.GetString("MwMultipleOrient") + mResourceProvider.GetString("Where").ToLower(),
                     isForRightSide: true);
            string multOrientTheta1 = FormulasBlock.GetNewExplanation(@"\theta_1", null, null, mResourceProvider.GetString("MwTheta1"), isForRightSide: true);
            string multOrientTheta2 = FormulasBlock.GetNewExplanation(@"\theta_2", null, null, mResourceProvider.GetString("MwTheta2"), isForRightSide: true);

            string multipleOrientationsDetailMessage = multOrientMw + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(multOrientTheta1 + multOrientTheta2));
            string mwHtml = mResourceProvider.GetString("MwHeader") + FormulasBlock.UlWrapper(singleOrientationDetailMessage + multipleOrientationsDetailMessage);

            // Both orientation cases are always shown beside the actual ctx.Mw value. isHtmlList
            // marks the prepared list as the explanation body.
            formulasBlock.AddNewExplanation(@"M_w =", ToStr(ctx.Mw, SyneLin.Connections.Data.ConverterType._0_101), null, mwHtml, isHtmlList: true);

            // The shared stress helper also receives this generator. It is called at the same
            // point, just before GetExplanations, in the PJP builder.
            CommonFormulas.AddStresses(formulasBlock, ctx, this);

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine(1);

            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// PJP weld block: same layout as the fillet block, but the formula is V_r =
        /// 0.67·φ_w·A_w·X_u with no M_w or θ terms, and it cites S83 instead of S82.
        /// </summary>
        private string GetWeldResistanceForPJPWeldFormula(WeldCheckResData ctx)
        {
            string checkSignWSFPW = (ctx.UnityCheckWeld <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(mResourceProvider.GetString("WeldCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.S83));

            formulasBlock.NewEquation(
                    @"V_r =" + ToStr(0.67, true) + @"\cdot \phi_w \cdot A_w \cdot X_u =",
                    ToStr(ctx.WeldResistance, SyneLin.Connections.Data.ConverterType._6_100), ForceUnitStr,
                    checkSignWSFPW,
                    @"F_w =", ToStr(ctx.Fn, SyneLin.Connections.Data.ConverterType._6_100), ForceUnitStr);

            formulasBlock.NewPlainHtml(mResourceProvider.GetString("Where"));

            formulasBlock.AddNewExplanation(@"\phi_w =", ToStr(ctx.PhiW, SyneLin.Connections.Data.ConverterType._0_101), null, mResourceProvider.GetString("phiWcapacityFactor"));
            formulasBlock.AddNewExplanation(@"A_w =", ToStr(ctx.WeldElemArea, SyneLin.Connections.Data.ConverterType._4_100), AreaUnitStr, mResourceProvider.GetString("Aw_AM"));
            formulasBlock.AddNewExplanation(@"X_u =", ToStr(ctx.Xu, SyneLin.Connections.Data.ConverterType._8_50_), StressUnitStr, mResourceProvider.GetString("Xu"));

            CommonFormulas.AddStresses(formulasBlock, ctx, this);

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine(1);

            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Base-metal block: V_r = 0.67·φ_w·A_m·F_u against F_w. Both the code reference and the
        /// definition of A_m depend on whether the weld is PJP.
        /// </summary>
        private string GetBaseMetalResistanceFormula(WeldCheckResData ctx)
        {
            // Sign from the base-metal unity check: a value of 1.0 or less prints ≥, anything
            // above prints <.
            string checkSignBM = (ctx.UnityCheckBaseMetal <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            bool isPJP = ctx.WeldType2.IsPJP();
            FormulasBlock formulasBlock = new FormulasBlock();
            string reference = (isPJP ? CodeReferenceProvider.GetSteel(ReferenceSteel.S83) : CodeReferenceProvider.GetSteel(ReferenceSteel.S82));
            formulasBlock.NewHeader(mResourceProvider.GetString("BaseMetalCheck"), reference);

            formulasBlock.NewEquation(
                @"V_r =" + ToStr(0.67, true) + @"\cdot \phi_w \cdot A_m \cdot F_u =",
                ToStr(ctx.BaseMetalResistance, SyneLin.Connections.Data.ConverterType._6_100), ForceUnitStr,
                checkSignBM,
                @"F_w =", ToStr(ctx.Fn, SyneLin.Connections.Data.ConverterType._6_100), ForceUnitStr);

            formulasBlock.NewPlainHtml(mResourceProvider.GetString("Where"));
            // Unlike the weld blocks, this "Where" list repeats V_r and F_w themselves.
            formulasBlock.AddNewExplanation(@"V_r =", ToStr(ctx.BaseMetalResistance, SyneLin.Connections.Data.ConverterType._6_100), ForceUnitStr, mResourceProvider.GetString("Vrwf"));
            formulasBlock.AddNewExplanation(@"F_w =", ToStr(ctx.Fn, SyneLin.Connections.Data.ConverterType._6_100), ForceUnitStr, mResourceProvider.GetString("Fw"));
            formulasBlock.AddNewExplanation(@"\phi_w =", ToStr(ctx.PhiW, SyneLin.Connections.Data.ConverterType._0_101), null, mResourceProvider.GetString("phiWcapacityFactor"));

            // For PJP the area is A_m = E·L, with E the effective throat; otherwise it is A_m =
            // z·L, with z the leg size. Both share the same L item and sit nested under the
            // AwfHeader text.
            string wfaStr = isPJP
                          ? FormulasBlock.GetNewFormula(@"A_m = E \cdot L", mResourceProvider.GetString("Where").ToLower())
                          : FormulasBlock.GetNewFormula(@"A_m = z \cdot L", mResourceProvider.GetString("Where").ToLower());
            string baseMetalAreaVariable = isPJP
                ? FormulasBlock.GetNewExplanation(@"E", null, null, mResourceProvider.GetString("EffectiveThroat"), isForRightSide: true)
                : FormulasBlock.GetNewExplanation(@"z", null, null, mResourceProvider.GetString("weldLegSize"), isForRightSide: true);
            string baseMetalAreaLength = FormulasBlock.GetNewExplanation(@"L", null, null, mResourceProvider.GetString("lenWeld"), isForRightSide: true);
            string wfaDetailMessage = mResourceProvider.GetString("AwfHeader") + FormulasBlock.UlWrapper(wfaStr + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(baseMetalAreaVariable + baseMetalAreaLength)));

            // The number shown is ctx.FusionAreaElem; the nested formula only explains how that
            // area is defined.
            formulasBlock.AddNewExplanation(@"A_m =", ToStr(ctx.FusionAreaElem, SyneLin.Connections.Data.ConverterType._4_100), AreaUnitStr, wfaDetailMessage, isHtmlList: true);
            // F_u here is the base metal's strength (FuBaseMetal), not the weld's X_u used in the
            // weld blocks.
            formulasBlock.AddNewExplanation(@"F_u =", ToStr(ctx.FuBaseMetal, SyneLin.Connections.Data.ConverterType._8_50_), StressUnitStr, mResourceProvider.GetString("Fup_AM"));

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine(1);

            return formulasBlock.GetFormulasBlock();
        }

        #endregion

        #region public methods

        /// <summary>
        /// Get report with Weld formulas.
        /// </summary>
        /// <param name="results">check result data.</param>
        /// <returns>content for formulas</returns>
        public override string GetFormulas(IBaseCheckResData results)
        {
            // A null or non-weld result fails the pattern and raises ArgumentException before
            // anything is built.
            if (results is not WeldCheckResData weldResults)
            {
                throw new ArgumentException("Expected WeldCheckResData", nameof(results));
            }

            TexGenerator generator = new TexGenerator();

            // Checked before IsButtWeld, so a weld with this flag gets only its own note even if
            // IsButtWeld is also set. Both butt-weld paths return without the resistance blocks,
            // the fire note or a detailing message.
            if (weldResults.IsButtWeldThatMayFail)
            {
                generator.AddCalculationDescription(CommonFormulas.GetButtWeldThatMayFailFormulaInfo(mResourceProvider));
                return generator.GetHtmlContent();
            }

            if (weldResults.IsButtWeld)
            {
                generator.AddCalculationDescription(CommonFormulas.GetButtWeldFormulaInfo(mResourceProvider));
                return generator.GetHtmlContent();
            }

            // The fire note is added before the resistance block, so it appears above it.
            if (weldResults.FireDesign)
            {
                generator.AddCalculationDescription(CommonFormulas.GetFireDesignNoteForWelds(weldResults, this, mResourceProvider));
            }

            // Uses the same IsPJP test as the base-metal block, so the weld block and the
            // base-metal block always cite the same reference, S82 or S83.
            string weldType = weldResults.WeldType2.IsPJP()
                ? this.GetWeldResistanceForPJPWeldFormula(weldResults)
                : this.GetWeldResistanceForFilletWeldFormula(weldResults);
            generator.AddCalculationDescription(weldType);

            // The base-metal block is optional and appears only when BaseMetalCapacity is true.
            if (weldResults.BaseMetalCapacity)
            {
                generator.AddCalculationDescription(this.GetBaseMetalResistanceFormula(weldResults));
            }

            // As for bolts, a failed detailing status adds a message only when DetailingChecksWeld
            // is not null.
            if (!weldResults.IsDetailingStatusOK && weldResults.DetailingChecksWeld != null)
            {
                generator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(weldResults, this.InitializeDetailingCodeReference(), mResourceProvider));
            }

            return generator.GetHtmlContent();
        }

        #endregion
    }
}
