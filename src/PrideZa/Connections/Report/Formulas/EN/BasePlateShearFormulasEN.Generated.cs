/*
 * Builds the Eurocode report text for a base plate shear check from precomputed results in
 * BasePlateShearCheckResData. GetFormulas checks the result type, then adds up to three blocks to
 * a TexGenerator in a fixed order: shear resistance, then concrete bearing resistance, then
 * utilization. The bearing block is added only when
 * CalculatorUtil.IsShearForceTransferedByShearLug holds. The same test also chooses between the
 * lug and friction forms inside the resistance and utilization blocks. Each block comes from a new
 * FormulasBlock, fills its headers and explanation rows from the injected resource provider, and
 * formats numbers through inherited ToStr and unit-string members.
 */
namespace PrideZa.Connections.Report.Formulas.EN
{
    using PrideZa.Connections.PresentationLogic.Formulas;
    using PrideZa.ConnectionBasicTypes;
    using System;
    using ConModeler.ConnectionPlugIn;
    using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
    using PrideZa.ConnectionCheck;
    using SyneLin.Connections.Data;
    using PrideZa.ReportTools;
    
    
    /// <summary>
    /// Only formats values; no resistance or utilization is computed here. ToStr, the unit strings
    /// and CodeReferenceProvider are inherited from FormulasGenerator.
    /// </summary>
    public class BasePlateShearFormulasEN : FormulasGenerator
    {
        
        /// <summary>
        /// Every header, "Where" label and explanation text is looked up by resource key through
        /// this provider. It is set only by the constructor.
        /// </summary>
        private PrideZa.Connections.Report.Providers.IExplanationsResourceProvider _explanationsResourceProvider;
        
        public BasePlateShearFormulasEN(PrideZa.Connections.Report.Providers.IExplanationsResourceProvider explanationsResourceProvider)
        {
            this._explanationsResourceProvider = explanationsResourceProvider;
        }
        
        /// <summary>
        /// In the lug branch, the exponent 0.5 is printed into the denominator, so f_y is divided
        /// by 3^{0.5}·γ_M0. Values from ctx's x/y fields are shown under the report's y/z
        /// subscripts; for example, Vrdx is printed as V_{Rd,y}. In the friction branch, both
        /// directions show the same N·C_f form, each with its own stored value.
        /// </summary>
        private string GetShearResistanceFormula(BasePlateShearCheckResData ctx)
        {
            FormulasBlock fb = new FormulasBlock();
            
            // This test must match the ones in GetUtilizationInShearFormula and GetFormulas, so
            // the three blocks describe the same transfer method.
            if (CalculatorUtil.IsShearForceTransferedByShearLug(ctx.ShearForceTransferMethod))
            {
                // Header
                fb.NewHeader(this._explanationsResourceProvider.GetString("LugShearCheck"), this.CodeReferenceProvider.GetSteel(ReferenceSteel.EN1993_1_8_Section_6_2_Eq_6_25));
                
                // Equation
                fb.NewEquation(("V_{Rd,y} = A_{vx} \\frac {f_y}{3^{" + (this.ToStr( 0.5, true) + "} \\gamma_{M0}} = ")), this.ToStr( ctx.Vrdx, ConverterType.Force), this.ForceUnitStr);
                
                // Equation
                fb.NewEquation(("V_{Rd,z} = A_{vy} \\frac {f_y}{3^{" + (this.ToStr( 0.5, true) + "} \\gamma_{M0}} = ")), this.ToStr( ctx.Vrdy, ConverterType.Force), this.ForceUnitStr);
                
                // Where
                fb.NewPlainHtml(this._explanationsResourceProvider.GetString("Where"), false);
                
                // ExplanationObj
                fb.AddNewExplanation("A_{vy} = ", this.ToStr( ctx.Avx, ConverterType.Area), this.AreaUnitStr, 
                        this._explanationsResourceProvider.GetString("ShearLug_Avy"), false, true, false);
                
                // ExplanationObj
                fb.AddNewExplanation("A_{vz} = ", this.ToStr( ctx.Avy, ConverterType.Area), this.AreaUnitStr, 
                        this._explanationsResourceProvider.GetString("ShearLug_Avz"), false, true, false);
                
                // ExplanationObj
                fb.AddNewExplanation("f_y = ", this.ToStr( ctx.Fy, ConverterType.Stress), this.StressUnitStr, 
                        this._explanationsResourceProvider.GetString("Fy"), false, true, false);
                
                // ExplanationObj
                fb.AddNewExplanation("\\gamma_{M0} = ", this.ToStr( ctx.GammaM0, ConverterType.Distortion), null, 
                        this._explanationsResourceProvider.GetString("SafetyFactor"), false, true, false);
            }
            else
            {
                // Header
                fb.NewHeader(this._explanationsResourceProvider.GetString("BaseShearCheck"), this.CodeReferenceProvider.GetSteel(ReferenceSteel.EN1993_1_8_Section_6_2_2_5_1_Eq_6_2));
                
                // Equation
                fb.NewEquation("V_{Rd,y} = N C_f = ", this.ToStr( ctx.Vrdx, ConverterType.Force), this.ForceUnitStr);
                
                // Equation
                fb.NewEquation("V_{Rd,z} = N C_f = ", this.ToStr( ctx.Vrdy, ConverterType.Force), this.ForceUnitStr);
                
                // Where
                fb.NewPlainHtml(this._explanationsResourceProvider.GetString("Where"), false);
                
                // ExplanationObj
                fb.AddNewExplanation("N =", this.ToStr( ctx.Nsd, ConverterType.Force), this.ForceUnitStr, 
                        this._explanationsResourceProvider.GetString("ShearLug_Nsd"), false, true, false);
                
                // ExplanationObj
                fb.AddNewExplanation("C_f =", this.ToStr( ctx.FrictionCoefficient, ConverterType.Coefficient), null, 
                        this._explanationsResourceProvider.GetString("mu"), false, true, false);
            }
            
            // Each builder calls this after its last AddNewExplanation and before the blank line
            // and GetFormulasBlock. New rows must be added before this call.
            fb.GetExplanations();
            fb.NewBlankLine();
            
            // The returned string is passed directly to TexGenerator.AddCalculationDescription by
            // GetFormulas.
            return fb.GetFormulasBlock();
        }
        
        /// <summary>
        /// The printed value is ctx.MaxUnityCheck, compared against a formatted 1. Only the
        /// relation sign is computed here.
        /// </summary>
        private string GetUtilizationInShearFormula(BasePlateShearCheckResData ctx)
        {
            string rel;
            // The sign comes from UnityCheck. A value of 0.85 or exactly 1 prints "<=", and 1.02
            // prints ">".
            if ((ctx.UnityCheck <= 1))
            {
                rel = FormulasBlock.GetHTMLRel("<=");
            }
            else
            {
                rel = FormulasBlock.GetHTMLRel( ">");
            }
            
            FormulasBlock fb = new FormulasBlock();
            
            // Header
            fb.NewHeader(this._explanationsResourceProvider.GetString("UtilizationInShear"), null);
            
            // The lug form includes V/V_{cRd}, which is defined by the bearing block that
            // GetFormulas adds only in this case. The friction form compares the resultant shear
            // with each resistance. As printed, Vy=3 and Vz=4 give a resultant of 5, and against
            // V_{Rd,y}=10 and V_{Rd,z}=20 the maximum is 0.5.
            if (CalculatorUtil.IsShearForceTransferedByShearLug(ctx.ShearForceTransferMethod))
            {
                // Equation
                fb.NewEquation("U_t = \\max (\\frac{V_y}{V_{Rd,y}}, \\frac{V_z}{V_{Rd,z}}, \\frac{V}{V_{cRd}}) = ", this.ToStr( ctx.MaxUnityCheck, ConverterType.Distortion), null, rel, null, 
                        this.ToStr( 1d, ConverterType.Coefficient), null);
            }
            else
            {
                // Equation
                fb.NewEquation("U_t = \\max (\\frac{\\sqrt[2]{Vy^2+Vz^2}} {V_{Rd,y}}, \\frac{\\sqrt[2]{Vy^2+Vz^2}}{V_{Rd,z}}) = ", this.ToStr( ctx.MaxUnityCheck, ConverterType.Distortion), null, rel, null, 
                        this.ToStr( 1d, ConverterType.Coefficient), null);
            }
            
            fb.GetExplanations();
            fb.NewBlankLine();
            
            return fb.GetFormulasBlock();
        }
        
        /// <summary>
        /// Shows concrete bearing resistance of the lug as area times design bearing stress. All
        /// numbers such as ctx.A, SigmaRdmax, k1Factor and vFactor are read from ctx as already
        /// computed. As printed, v' for f_ck=30 would be 1−30/250=0.88.
        /// </summary>
        private string GetConcreteBearingResistanceFormula(BasePlateShearCheckResData ctx)
        {
            FormulasBlock fb = new FormulasBlock();
            
            // Header
            fb.NewHeader(this._explanationsResourceProvider.GetString("Vcrd"), this.CodeReferenceProvider.GetConcrete(ReferenceConcrete.EN1992_1_1_Section_6_7_Eq_6_61));
            
            // Equation
            fb.NewEquation("V_{c,Rd} = A \\sigma_{Rd,max}= ", this.ToStr( ctx.BearingResistance, ConverterType.Force), this.ForceUnitStr);
            
            // Where
            fb.NewPlainHtml(this._explanationsResourceProvider.GetString("Where"), false);
            
            // ExplanationObj
            fb.AddNewExplanation("A = l b =", this.ToStr( ctx.A, ConverterType.Area), this.AreaUnitStr, 
                    this._explanationsResourceProvider.GetString("ShearLug_A"), false, true, false);
            
            // ExplanationObj
            fb.AddNewExplanation("l =", this.ToStr( ctx.l, ConverterType.Length), this.LengthUnitStr, 
                    this._explanationsResourceProvider.GetString("ShearLug_l"), false, true, false);
            
            // ExplanationObj
            fb.AddNewExplanation("b =", this.ToStr( ctx.b, ConverterType.Length), this.LengthUnitStr, 
                    this._explanationsResourceProvider.GetString("ShearLug_b"), false, true, false);
            
            // ExplanationObj
            fb.AddNewExplanation("\\sigma_{Rd,max} = k_1 v\' f_{ck} / \\gamma_c =", this.ToStr( ctx.SigmaRdmax, ConverterType.Stress), this.StressUnitStr, 
                    this._explanationsResourceProvider.GetString("Sigma_Rdmax"), false, true, false);
            
            // ExplanationObj
            fb.AddNewExplanation("k_1 = ", this.ToStr( ctx.k1Factor, ConverterType.Distortion), null, 
                    this._explanationsResourceProvider.GetString("Factor_k1"), false, true, false);
            
            // ExplanationObj
            fb.AddNewExplanation("v\' = 1 - f_{ck} / 250 =", this.ToStr( ctx.vFactor, ConverterType.Distortion), null, 
                    this._explanationsResourceProvider.GetString("Factor_v"), false, true, false);
            
            // ExplanationObj
            fb.AddNewExplanation("f_{ck} = ", this.ToStr( ctx.Fc, ConverterType.Stress), this.StressUnitStr, 
                    this._explanationsResourceProvider.GetString("Fck"), false, true, false);
            
            // ExplanationObj
            fb.AddNewExplanation("\\gamma_c =", this.ToStr( ctx.GammaC, ConverterType.Distortion), null, 
                    this._explanationsResourceProvider.GetString("SafetyFactor"), false, true, false);
            
            fb.GetExplanations();
            fb.NewBlankLine();
            
            return fb.GetFormulasBlock();
        }
        
        /// <summary>
        /// This is the entry point the report calls for a check result. It returns HTML assembled
        /// from the blocks in the order they are added.
        /// </summary>
        public override string GetFormulas(IBaseCheckResData results)
        {
            BasePlateShearCheckResData ctx= results as BasePlateShearCheckResData;
            // The `as` cast yields null both for a null argument and for any other result type, so
            // both cases end in this ArgumentException.
            if ((ctx == null))
            {
                throw new System.ArgumentException("Expected BasePlateShearCheckResData", "results");
            }
            
            // The order of the additions sets the report order. Resistance comes first, and the
            // optional bearing block precedes utilization so V_{cRd} is introduced before the lug
            // utilization formula uses it.
            TexGenerator texGen = new TexGenerator();
            texGen.AddCalculationDescription(this.GetShearResistanceFormula(ctx));
            // Without a shear lug, no bearing block is added and the friction forms are used
            // elsewhere.
            if (CalculatorUtil.IsShearForceTransferedByShearLug(ctx.ShearForceTransferMethod))
            {
                texGen.AddCalculationDescription(this.GetConcreteBearingResistanceFormula(ctx));
            }
            texGen.AddCalculationDescription(this.GetUtilizationInShearFormula(ctx));
            // GetHtmlContent is called once, after every description has been added.
            return texGen.GetHtmlContent();
        }
    }
}
