using GALVENO.StructModel.CodeEditions;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using System;
using System.Collections.Generic;

namespace PrideZa.Connections.Report.Formulas.AISC
{
    /// <summary>
    /// Generator for slip-resistant connection formulas according to AISC 360.
    /// </summary>
    public class SlipResistantBoltFormulasAISC : FormulasGenerator
    {
        /// <summary>
        /// Chosen once in the constructor from the steel edition, so every formula this instance
        /// builds uses the same design method, LRFD or ASD.
        /// </summary>
        private ISlipResistantBoltFormulasGeneratorAISC BoltFormulasGenerator { get; set; }
        private readonly IExplanationsResourceProvider explanationsResourceProvider;

        /// <summary>
        /// Constructor of SlipResistantBoltFormulasAISC class
        /// </summary>
        /// <param name="explanationsResourceProvider"></param>
        /// <param name="codeEditionData"></param>
        /// <exception cref="InvalidOperationException"></exception>
        public SlipResistantBoltFormulasAISC(IExplanationsResourceProvider explanationsResourceProvider, GALVENO.StructModel.CodeEditions.ICodeEditionData codeEditionData)
        {
            this.explanationsResourceProvider = explanationsResourceProvider;
            // LRFD is tested before ASD, so an edition that reports both is treated as LRFD.
            if (codeEditionData.SteelEdition.IsLRFD())
            {
                BoltFormulasGenerator = new SlipResistantBoltFormulasLRFD(explanationsResourceProvider);
            }
            else if (codeEditionData.SteelEdition.IsASD())
            {
                BoltFormulasGenerator = new SlipResistantBoltFormulasASD(explanationsResourceProvider);
            }
            else
            {
                // An edition that is neither LRFD nor ASD fails here at construction rather than
                // later, when a report is being built.
                throw new InvalidOperationException();
            }
        }
        /// <summary>
        /// Gets formula for bolt tensile resistance
        /// </summary>
        /// <param name="ctx">Data context</param>
        /// <returns>Text in a formula, the calculation part</returns>
        private string GetBoltTensileResistanceFormula(ConModeler.ConnectionPlugIn.BoltCheckResData ctx)
        {
            // Passes this instance as the string utility, so values, units and code references
            // come from this generator.
            return BoltFormulasGenerator.GetBoltTensileResistanceFormula(ctx, this);
        }

        /// <summary>
        /// Gets formula for bolt slip resistance
        /// </summary>
        /// <param name="ctx">  Data context</param>
        /// <returns>Text in a formula, the calculation part</returns>
        private string GetBoltShearResistanceFormula(ConModeler.ConnectionPlugIn.BoltCheckResData ctx)
        {
            return BoltFormulasGenerator.GetBoltShearResistanceFormula(ctx, this);
        }

        /// <summary>
        /// Gets Formulas
        /// </summary>
        /// <param name="results">BoltCheckResData</param>
        /// <returns>List of formulas</returns>
        public override string GetFormulas(ConnectionBasicTypes.IBaseCheckResData results)
        {
            // Any other result type is rejected, because the tension and slip formulas read fields
            // that exist only on bolt check results.
            if (results is not ConModeler.ConnectionPlugIn.BoltCheckResData ctx)
            {
                throw new ArgumentException("Expected BoltCheckResData", nameof(results));
            }

            TexGenerator formulas = new();

            // Tension comes before slip in the output, and the slip block shows the same tension
            // force again inside k_sc.
            formulas.AddCalculationDescription(GetBoltTensileResistanceFormula(ctx));
            formulas.AddCalculationDescription(GetBoltShearResistanceFormula(ctx));
            // The detailing message is added only when detailing failed and bolt detailing data is
            // present, so a failed status with null data adds nothing.
            if (!ctx.IsDetailingStatusOK && ctx.DetailingChecksBolt != null)
            {
                formulas.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(ctx, InitializeDetailingCodeReference(), explanationsResourceProvider));
            }
            
            // The HTML is produced only after every block has been added, so blocks added after
            // this call would not appear.
            return formulas.GetHtmlContent();
        }
    }
}
