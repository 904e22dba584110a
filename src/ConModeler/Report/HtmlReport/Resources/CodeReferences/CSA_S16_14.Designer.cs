namespace ConModeler.Report.HtmlReport.Resources.CodeReferences {
    /// <summary>
    ///   Třída prostředků s příznaky atd.
    /// </summary>
    // Tato třída byla generována automaticky třídou StronglyTypedResourceBuilder.
    // pomocí nástroje jako ResGen nebo Visual Studio.
    // Chcete-li přidat nebo odebrat člena, upravte soubor .ResX a potom znovu spusťte nástroj ResGen
    // s volbou /str nebo znovu sestavte projekt VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CSA_S16_14 {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CSA_S16_14() {
        }
        
        /// <summary>
        ///   Vrací instanci ResourceManager uloženou v mezipaměti používanou touto třídou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ConModeler.Report.HtmlReport.Resources.CodeReferences.CSA_S16_14", typeof(CSA_S16_14).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Přepíše vlastnost CurrentUICulture aktuálního vlákna pro všechna
        ///   vyhledání zdrojů prostřednictvím této třídy.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AnchorageSupplementReinforcementShear {
            get {
                return ResourceManager.GetString("AnchorageSupplementReinforcementShear", resourceCulture);
            }
        }
        
        public static string AnchorageSupplementReinforcementTension {
            get {
                return ResourceManager.GetString("AnchorageSupplementReinforcementTension", resourceCulture);
            }
        }
        
        public static string AnchorGapCompressiveResistance {
            get {
                return ResourceManager.GetString("AnchorGapCompressiveResistance", resourceCulture);
            }
        }
        
        public static string AnchorGapMomentResistance {
            get {
                return ResourceManager.GetString("AnchorGapMomentResistance", resourceCulture);
            }
        }
        
        public static string AnchorGapShearResistance {
            get {
                return ResourceManager.GetString("AnchorGapShearResistance", resourceCulture);
            }
        }
        
        public static string AnchorGapTensionResistance {
            get {
                return ResourceManager.GetString("AnchorGapTensionResistance", resourceCulture);
            }
        }
        
        public static string AnchorPryoutResistance {
            get {
                return ResourceManager.GetString("AnchorPryoutResistance", resourceCulture);
            }
        }
        
        public static string AnchorPulloutResistance {
            get {
                return ResourceManager.GetString("AnchorPulloutResistance", resourceCulture);
            }
        }
        
        public static string AnchorShearBreakoutResistance {
            get {
                return ResourceManager.GetString("AnchorShearBreakoutResistance", resourceCulture);
            }
        }
        
        public static string AnchorShearResistance {
            get {
                return ResourceManager.GetString("AnchorShearResistance", resourceCulture);
            }
        }
        
        public static string AnchorSideFaceBlowoutResistance {
            get {
                return ResourceManager.GetString("AnchorSideFaceBlowoutResistance", resourceCulture);
            }
        }
        
        public static string AnchorTensionBreakoutResistance {
            get {
                return ResourceManager.GetString("AnchorTensionBreakoutResistance", resourceCulture);
            }
        }
        
        public static string AnchorTensionResistance {
            get {
                return ResourceManager.GetString("AnchorTensionResistance", resourceCulture);
            }
        }
        
        public static string AnchorUtilizationTensionShear {
            get {
                return ResourceManager.GetString("AnchorUtilizationTensionShear", resourceCulture);
            }
        }
        
        public static string BasePlateShear {
            get {
                return ResourceManager.GetString("BasePlateShear", resourceCulture);
            }
        }
        
        public static string BoltAnchorDetailing {
            get {
                return ResourceManager.GetString("BoltAnchorDetailing", resourceCulture);
            }
        }
        
        public static string BoltBear {
            get {
                return ResourceManager.GetString("BoltBear", resourceCulture);
            }
        }
        
        public static string BoltDetailingDistanceBetween {
            get {
                return ResourceManager.GetString("BoltDetailingDistanceBetween", resourceCulture);
            }
        }
        
        public static string BoltDetailingDistanceEdge {
            get {
                return ResourceManager.GetString("BoltDetailingDistanceEdge", resourceCulture);
            }
        }
        
        public static string BoltInterTensShear {
            get {
                return ResourceManager.GetString("BoltInterTensShear", resourceCulture);
            }
        }
        
        public static string BoltShear {
            get {
                return ResourceManager.GetString("BoltShear", resourceCulture);
            }
        }
        
        public static string BoltTearOut {
            get {
                return ResourceManager.GetString("BoltTearOut", resourceCulture);
            }
        }
        
        public static string BoltTension {
            get {
                return ResourceManager.GetString("BoltTension", resourceCulture);
            }
        }
        
        public static string BondStrengthOfAdhesiveAnchor {
            get {
                return ResourceManager.GetString("BondStrengthOfAdhesiveAnchor", resourceCulture);
            }
        }
        
        public static string ConcreteSplittingFailure {
            get {
                return ResourceManager.GetString("ConcreteSplittingFailure", resourceCulture);
            }
        }
        
        public static string CrtBlockRes {
            get {
                return ResourceManager.GetString("CrtBlockRes", resourceCulture);
            }
        }
        
        public static string MaterialDegradation {
            get {
                return ResourceManager.GetString("MaterialDegradation", resourceCulture);
            }
        }
        
        public static string OverstrengthFactor {
            get {
                return ResourceManager.GetString("OverstrengthFactor", resourceCulture);
            }
        }
        
        public static string PreBoltFrictionCoefficient {
            get {
                return ResourceManager.GetString("PreBoltFrictionCoefficient", resourceCulture);
            }
        }
        
        public static string PreBoltInterTensShear {
            get {
                return ResourceManager.GetString("PreBoltInterTensShear", resourceCulture);
            }
        }
        
        public static string PreBoltShear {
            get {
                return ResourceManager.GetString("PreBoltShear", resourceCulture);
            }
        }
        
        public static string PreBoltTension {
            get {
                return ResourceManager.GetString("PreBoltTension", resourceCulture);
            }
        }
        
        public static string PullOutFailureOfFastener {
            get {
                return ResourceManager.GetString("PullOutFailureOfFastener", resourceCulture);
            }
        }
        
        public static string ResistanceFactorBolts {
            get {
                return ResourceManager.GetString("ResistanceFactorBolts", resourceCulture);
            }
        }
        
        public static string ResistanceFactorForSteelMaterial {
            get {
                return ResourceManager.GetString("ResistanceFactorForSteelMaterial", resourceCulture);
            }
        }
        
        public static string ResistanceFactors {
            get {
                return ResourceManager.GetString("ResistanceFactors", resourceCulture);
            }
        }
        
        public static string ResistanceFactorWelds {
            get {
                return ResourceManager.GetString("ResistanceFactorWelds", resourceCulture);
            }
        }

        public static string StandOffLinearInteractionConcrete {
            get {
                return ResourceManager.GetString("StandOffLinearInteractionConcrete", resourceCulture);
            }
        }
        
        public static string StandOffLinearInteractionSteel {
            get {
                return ResourceManager.GetString("StandOffLinearInteractionSteel", resourceCulture);
            }
        }
        
        public static string WeldBaseMetal {
            get {
                return ResourceManager.GetString("WeldBaseMetal", resourceCulture);
            }
        }
        
        public static string WeldDetailing {
            get {
                return ResourceManager.GetString("WeldDetailing", resourceCulture);
            }
        }
        
        public static string WeldRes {
            get {
                return ResourceManager.GetString("WeldRes", resourceCulture);
            }
        }
    }
}
