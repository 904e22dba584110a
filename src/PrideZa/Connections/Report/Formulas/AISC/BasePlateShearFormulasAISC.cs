/*
 * Produces the HTML report text for an AISC base plate shear check. The constructor picks an LRFD
 * or ASD generator from the steel edition and throws InvalidOperationException for any other
 * edition, so a constructed instance always holds one. GetFormulas accepts only
 * BasePlateShearCheckResData. When shear is not carried by a shear lug, it renders the friction
 * formula through that generator. Otherwise it renders lug bearing and breakout formulas for LRFD,
 * or an explanatory note for ASD. Each piece is added to a TexGenerator, whose HTML is returned.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Common.Models;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using System;
using System.Text;
using GALVENO.StructModel.CodeEditions;
using PrideZa.Connections.Report.FormulaHelpers;

namespace PrideZa.Connections.Report.Formulas.AISC
{
    public class BasePlateShearFormulasAISC : FormulasGenerator
    {
        private readonly IExplanationsResourceProvider explanationsResourceProvider;
        private readonly ICodeEditionData codeEditionData;

        /// <summary>
        /// Chosen once in the constructor and used only for the friction case; the shear lug case
        /// builds its own generator inside GetFormulas.
        /// </summary>
        private IBasePlateShearFormulasGeneratorAISC BasePlateShearFormulasGenerator { get; set; }

        public BasePlateShearFormulasAISC(IExplanationsResourceProvider explanationsResourceProvider, ICodeEditionData codeEditionData)
        {
            this.explanationsResourceProvider = explanationsResourceProvider;
            this.codeEditionData = codeEditionData;

            if (codeEditionData.SteelEdition.IsLRFD())
            {
                BasePlateShearFormulasGenerator = new BasePlateShearFormulasLRFD(explanationsResourceProvider);
            }
            else if (codeEditionData.SteelEdition.IsASD())
            {
                BasePlateShearFormulasGenerator = new BasePlateShearFormulasASD(explanationsResourceProvider);
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        private string GetBasePlateShearResistanceFormula(BasePlateShearCheckResData ctx)
        {
            // Passes this report generator as the IFormulaStringUtil, so numbers and force units
            // are formatted by it rather than by the edition-specific class.
            return BasePlateShearFormulasGenerator.GetBasePlateShearResistanceFormula(ctx, this);
        }

        public override string GetFormulas(IBaseCheckResData results)
        {
            if (!(results is BasePlateShearCheckResData ctx))
            {
                throw new ArgumentException("Expected BasePlateShearCheckResData", nameof(results));
            }

            var tex = new TexGenerator();

            // Any transfer method other than a shear lug is reported as friction resistance.
            if (!CalculatorUtil.IsShearForceTransferedByShearLug(ctx.ShearForceTransferMethod)) // only transfer by friction possible
            {
                tex.AddCalculationDescription(GetBasePlateShearResistanceFormula(ctx));
            }
            else // shear lug
            {
                // The edition is tested again here because the lug generator is created on each
                // call rather than stored like the friction generator.
                if (codeEditionData.SteelEdition.IsLRFD())
                {
                    IShearLugFormulasGeneratorAISC shearLugFormulasGenerator = new ShearLugFormulasGeneratorLRFD(explanationsResourceProvider);
                    tex.AddCalculationDescription(shearLugFormulasGenerator.GetBearingCapacityFormula(ctx, this));
                    tex.AddCalculationDescription(shearLugFormulasGenerator.GetShearLugBreakoutCheckFormula(ctx, this));
                }
                else if (codeEditionData.SteelEdition.IsASD())
                {
                    // ASD reports no shear lug formulas; the section shows only a design note and
                    // an info text, both looked up from the explanations resources.
                    tex.AddCalculationDescription(GetFormulasInfoMessage(
                    explanationsResourceProvider.GetString("AiscAsdDesignNote"),
                    explanationsResourceProvider.GetString("AiscAsdShearLugInfo")));
                }
            }
            return tex.GetHtmlContent();
        }
    }
}
