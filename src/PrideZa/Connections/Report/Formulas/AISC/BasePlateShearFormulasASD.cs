/*
 * Renders the ASD form of the base plate friction shear check. It writes a header with the shear
 * code reference, then the equation Vr/Ωc = μ·C/Ωc compared against the applied shear V, then a
 * list explaining Ωc, μ and C.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionCheck;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;

namespace PrideZa.Connections.Report.Formulas.AISC
{
    public class BasePlateShearFormulasASD : IBasePlateShearFormulasGeneratorAISC
    {
        private IExplanationsResourceProvider explanationsResourceProvider;
        
        public BasePlateShearFormulasASD(IExplanationsResourceProvider explanationsResourceProvider)
        {
            this.explanationsResourceProvider = explanationsResourceProvider;
        }

        public string GetBasePlateShearResistanceFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S)
        {
            // The relation sign follows the unity check rather than comparing Vr and V here: 0.8
            // or exactly 1.0 prints >=, while 1.2 prints <.
            string sign = ctx.UnityCheck <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            
            var block = new FormulasBlock();
            block.NewHeader(explanationsResourceProvider.GetString("BaseShearCheck"), S.CodeReferenceProvider.GetCommon(ReferenceCommon.Shear));
            // The values printed are ctx.Vr and ctx.V as stored in the check result; nothing is
            // recomputed, and both carry the unit from S.ForceUnitStr.
            block.NewEquation("\\frac{V_r}{\\Omega_c} = \\frac{\\mu \\cdot C}{\\Omega_c} =", S.ToStr(ctx.Vr), S.ForceUnitStr, sign, "V =", S.ToStr(ctx.V), S.ForceUnitStr);

            block.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
            block.AddNewExplanation("\\Omega_c =", S.ToStr(ctx.OmegaC), explanation: explanationsResourceProvider.GetString("OmegaC"));
            block.AddNewExplanation("\\mu =", S.ToStr(ctx.FrictionCoefficient), explanation: explanationsResourceProvider.GetString("FrictionCoeff"));
            // C is taken from ctx.Nsd, the compressive force that the equation multiplies by μ to
            // get the friction resistance.
            block.AddNewExplanation("C =", S.ToStr(ctx.Nsd), S.ForceUnitStr, explanation: explanationsResourceProvider.GetString("CompressiveForce"));
            block.GetExplanations();
            block.NewBlankLine();
            return block.GetFormulasBlock();
        }
    }
}
