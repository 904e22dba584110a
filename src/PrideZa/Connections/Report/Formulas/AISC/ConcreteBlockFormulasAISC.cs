/*
 * Produces the HTML report section for the AISC concrete block compressive check and hands the
 * formula text to an LRFD or ASD generator, chosen once from the steel code edition. GetFormulas
 * checks the result type and asks the chosen generator for its formula block, passing this object
 * as the string utility. It then wraps that block through a TexGenerator.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ReportTools;
using GALVENO.StructModel.CodeEditions;
using System;

namespace PrideZa.Connections.Report.Formulas.AISC
{
    /// <summary>
    /// Generates formulas for concrete block checks in accordance with American Institute of Steel Construction (AISC) code references.
    /// </summary>
    public class ConcreteBlockFormulasAISC : FormulasGenerator
    {
        private IConcreteBlockFormulasGeneratorAISC ConcreteBlockFormulasGenerator { get; set; }


        public ConcreteBlockFormulasAISC(IExplanationsResourceProvider explanationsResourceProvider, ICodeEditionData codeEditionData)
        {
            // LRFD is tested first, so an edition reporting both would use LRFD. An edition that
            // is neither makes construction throw InvalidOperationException.
            if (codeEditionData.SteelEdition.IsLRFD())
            {
                ConcreteBlockFormulasGenerator = new ConcreteBlockFormulasLRFD(explanationsResourceProvider);
                return;
            }
            if (codeEditionData.SteelEdition.IsASD())
            {
                ConcreteBlockFormulasGenerator = new ConcreteBlockFormulasASD(explanationsResourceProvider);
                return;
            }
            throw new InvalidOperationException();
            
        }

        private string GetConcreteBlockCompressiveResistanceFormula(ConcreteBlockCheckResData ctx)
        {
            return ConcreteBlockFormulasGenerator.GetConcreteBlockCompressiveResistanceFormula(ctx, this);
        }

        public override string GetFormulas(IBaseCheckResData results)
        {
            // Any other result type is rejected with ArgumentException instead of producing an
            // empty section.
            if (results is not ConcreteBlockCheckResData ctx)
            {
                throw new ArgumentException("Expected ConcreteBlockCheckResData", nameof(results));
            }

            TexGenerator texGenerator = new TexGenerator();

            texGenerator.AddCalculationDescription(GetConcreteBlockCompressiveResistanceFormula(ctx));

            return texGenerator.GetHtmlContent();
        }
    }
}
