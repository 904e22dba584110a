/*
 * Produces the HTML report text for an AISC bolt check. The constructor selects an LRFD or ASD
 * bolt generator from the steel edition, throwing for any other edition, and the private wrappers
 * forward to it with this class as the formatter. Given a BoltCheckResData, GetFormulas appends
 * tensile, shear, bearing and tension-shear interaction sections in that order. It adds a
 * detailing message when detailing failed, and last places any bending warning ahead of the
 * formulas. GetInteractionTensionShearMessage is a static helper that turns a check outcome into
 * explanatory text.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using System;
using System.Collections.Generic;
using System.Text;
using GALVENO.StructModel.CodeEditions;

namespace PrideZa.Connections.Report.Formulas.AISC
{
    public class BoltFormulasAISC : FormulasGenerator
    {
        public readonly IExplanationsResourceProvider explanationsResourceProvider;
        public readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

        /// <summary>
        /// Set once in the constructor and never reassigned; every formula section below is
        /// produced by it.
        /// </summary>
        private IBoltFormulasGeneratorAISC BoltFormulasGenerator { get; set; }

        public BoltFormulasAISC(IExplanationsResourceProvider explanationsResourceProvider, ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider, IConnectionChecksResourceProvider connectionChecksResourceProvider, ICodeEditionData codeEditionData)
        {
            this.explanationsResourceProvider = explanationsResourceProvider;
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;

            if (codeEditionData.SteelEdition.IsLRFD())
            {
                // The check result details provider is only handed on to the generator; this class
                // keeps no reference to it.
                BoltFormulasGenerator = new BoltFormulasLRFD(explanationsResourceProvider, checkResultDetailsResourceProvider);
            }
            else if (codeEditionData.SteelEdition.IsASD())
            {
                BoltFormulasGenerator = new BoltFormulasASD(explanationsResourceProvider, checkResultDetailsResourceProvider);
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Get bolt tensile resistance formulas 
        /// </summary>
        /// <param name="ctx">Check result</param>
        /// <returns>string of formulas</returns>
        private string GetBoltTensileResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil f)
        {
            return BoltFormulasGenerator.GetBoltTensileResistanceFormula(ctx, f);
        }

        /// <summary>
        /// Get bolt shear resistance formulas 
        /// </summary>
        /// <param name="ctx">Check result</param>
        /// <returns>string of formulas</returns>
        private string GetBoltShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil f)
        {
            return BoltFormulasGenerator.GetBoltShearResistanceFormula(ctx, f);
        }

        /// <summary>
        /// Get bolt bearing resistance formulas 
        /// </summary>
        /// <param name="ctx">Check result</param>
        /// <returns>string of formulas</returns>
        private string GetBoltBearingResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil f)
        {
            return BoltFormulasGenerator.GetBoltBearingResistanceFormula(ctx, f);
        }

        /// <summary>
        /// Get InteractionTensionCheck formulas 
        /// </summary>
        /// <param name="ctx">Check result</param>
        /// <returns>string of formulas</returns>
        private string GetInteractionTensionShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil f)
        {
            return BoltFormulasGenerator.GetInteractionTensionShearResistanceFormula(ctx, f);
        }

        /// <summary>
        /// Get HTML formulas of all Bolts
        /// </summary>
        /// <returns>String of HTML formulas</returns>
        public override string GetFormulas(IBaseCheckResData results)
        {
            if (!(results is BoltCheckResData ctx))
            {
                throw new ArgumentException("Expected BoltCheckResData", nameof(results));
            }

            var tex = new TexGenerator();

            // Each call passes this as the IFormulaStringUtil, so all four sections share one set
            // of number and unit formatting.
            tex.AddCalculationDescription(GetBoltTensileResistanceFormula(ctx, this));
            tex.AddCalculationDescription(GetBoltShearResistanceFormula(ctx, this));
            tex.AddCalculationDescription(GetBoltBearingResistanceFormula(ctx, this));
            tex.AddCalculationDescription(GetInteractionTensionShearResistanceFormula(ctx, this));

            // The detailing message needs both a failed detailing status and detailing check data;
            // if either is missing, no detailing section is written.
            if (!ctx.IsDetailingStatusOK && ctx.DetailingChecksBolt != null)
            {
                tex.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(ctx, InitializeDetailingCodeReference(), explanationsResourceProvider));
            }

            // Called only after the sections exist, so the warnings are placed ahead of them. An
            // empty list is passed when the bolt is not in bending.
            FormulasGenerator.InsertFailingInfoBeforeFormulas(GetFailingInfo(ctx, connectionChecksResourceProvider), tex);

            return tex.GetHtmlContent();
        }


        /// <summary>
        /// Collects the warnings to show above the formulas. The list is empty unless the bolt is
        /// flagged as in bending, in which case it holds one AISC bending warning.
        /// </summary>
        private List<string> GetFailingInfo(BoltCheckResData ctx, IConnectionChecksResourceProvider connectionChecksResourceProvider)
        {
            var failingInfo = new List<string>();
            if (ctx.IsBoltInBending)
            {
                failingInfo.Add(CommonFormulas.GetWarningForBoltsInBendingAISC(connectionChecksResourceProvider));
            }
            return failingInfo;
        }

        /// <summary>
        /// Maps an outcome to text. Failed joins the failure message and the determining-criterion
        /// note with one space, Info gives the no-need-to-check text, and any other outcome yields
        /// an empty string.
        /// </summary>
        internal static string GetInteractionTensionShearMessage(CheckOutcome checkOutcome, IExplanationsResourceProvider explanationsResourceProvider)
        {
            switch (checkOutcome)
            {
                case CheckOutcome.Failed:
                    return explanationsResourceProvider.GetString("TensionShearCheckFailed") + " " + explanationsResourceProvider.GetString("DeterminingCriterionIsTensileOrShearCheck");
                case CheckOutcome.Info:
                    return explanationsResourceProvider.GetString("TensionShearNoNeed2Check");
                default:
                    break;
            }
            return string.Empty;
        }

    }
}
