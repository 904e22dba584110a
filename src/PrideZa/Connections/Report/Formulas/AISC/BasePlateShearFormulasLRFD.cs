/*
 * Renders the LRFD form of the base plate friction shear check. It follows the same layout as the
 * ASD version, except that the resistance is written as φc·μ·C instead of a division by Ωc, with
 * φc taken from ctx.PhiC.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionCheck;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;

namespace PrideZa.Connections.Report.Formulas.AISC
{
    public class BasePlateShearFormulasLRFD : IBasePlateShearFormulasGeneratorAISC
    {
        private IExplanationsResourceProvider explanationsResourceProvider;

        public BasePlateShearFormulasLRFD(IExplanationsResourceProvider explanationsResourceProvider)
        {
            this.explanationsResourceProvider = explanationsResourceProvider;
        }

        public string GetBasePlateShearResistanceFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S)
        {
            // The sign follows ctx.UnityCheck: up to and including 1.0 the line shows resistance
            // >= V, and above 1.0 it shows <.
            string sign = ctx.UnityCheck <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            
            var block = new FormulasBlock();
            block.NewHeader(explanationsResourceProvider.GetString("BaseShearCheck"), S.CodeReferenceProvider.GetCommon(ReferenceCommon.Shear));
            // The symbolic part names φc·μ·C, but the number printed is ctx.Vr taken straight from
            // the check result, followed by the applied shear ctx.V.
            block.NewEquation("\\phi_c V_r = \\phi_c \\cdot \\mu \\cdot C =", S.ToStr(ctx.Vr), S.ForceUnitStr, sign, "V =", S.ToStr(ctx.V), S.ForceUnitStr);

            block.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
            block.AddNewExplanation("\\phi_c =", S.ToStr(ctx.PhiC), explanation: explanationsResourceProvider.GetString("PhiC"));
            block.AddNewExplanation("\\mu =", S.ToStr(ctx.FrictionCoefficient), explanation: explanationsResourceProvider.GetString("FrictionCoeff"));
            // Nsd supplies the compressive force C used in the friction term.
            block.AddNewExplanation("C =", S.ToStr(ctx.Nsd), S.ForceUnitStr, explanation: explanationsResourceProvider.GetString("CompressiveForce"));
            block.GetExplanations();
            block.NewBlankLine();
            return block.GetFormulasBlock();
        }
    }
}
