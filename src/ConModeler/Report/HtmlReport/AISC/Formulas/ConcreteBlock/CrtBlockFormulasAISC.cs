/*
 * Turns a concrete block check result into HTML formula text for an AISC report. The constructor
 * gets an ICrtBlockFormulasGeneratorAISC from AiscSubcodeFormulasFactory. GetFormulas then stores
 * the result as ctx, starts a new TexGenerator and adds the one compressive resistance block. That
 * generator builds the block from ctx, with this object acting as the string helper.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ConnectionBasicTypes.Results.AnalyticalResults;
using PrideZa.ReportTools;
using SyneLin.Connections.Data;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.ConcreteBlock
{
    public class CrtBlockFormulasAISC : FormulasGenerator
    {
        private ConcreteBlockCheckResData ctx { get; set; }
        
        private ICrtBlockFormulasGeneratorAISC crtBlockFormulasGenerator { get; set; }

        public CrtBlockFormulasAISC()
        {
            crtBlockFormulasGenerator = AiscSubcodeFormulasFactory.GetFormulasGenerator<ICrtBlockFormulasGeneratorAISC>();
        }
   
        private string GetConcreteBlockCompressiveResistanceFormula()
        {
            return crtBlockFormulasGenerator.GetConcreteBlockCompressiveResistanceFormula(ctx, this);
        }

        public override string GetFormulas(IBaseCheckResData results)
        {
            // If results is not a ConcreteBlockCheckResData, the as cast leaves ctx null, and that
            // null is what the generator receives.
            ctx = results as ConcreteBlockCheckResData;

            this.texGenerator = new TexGenerator();
            this.texGenerator.AddCalculationDescription(GetConcreteBlockCompressiveResistanceFormula());
            return this.texGenerator.GetHtmlContent();
        }
    }
}
