/*
 * Declares the ACI variant of the detail settings root for KeyBuilder to walk. Most root
 * properties reuse the Shared-prefixed classes declared in DetailEN.cs, so their keys match the
 * ones under DetailEN. The ACI subclasses add members whose declaring type carries the ACI prefix.
 * Members those subclasses inherit still take Shared, because key parts come from each property's
 * declaring type.
 */
using PrideZa.SharedSettings.Attributes;

namespace PrideZa.SharedSettings.Models.Codes.Detail
{
    /// <summary>
    /// The root has no AddPrefix, so its property names enter keys unprefixed. For example,
    /// MaterialFactors.StrengthReductionCoefficientForConcrete yields the parts MaterialFactors,
    /// ACI, StrengthReductionCoefficientForConcrete, then version 1, since no property here carries
    /// CurrentVersion.
    /// </summary>
    public class DetailACI : IRoot
    {
        public NewEntitiesAndOperations NewEntitiesAndOperations
        {
            get;
            set;
        }

        public AnalysisAndChecks AnalysisAndChecks
        {
            get;
            set;
        }

        public AnchorageSettings AnchorageSettings
        {
            get;
            set;
        }

        public TensionStiffeningAndSLS TensionStiffeningAndSLS
        {
            get;
            set;
        }

        public TopologyOptimization TopologyOptimization
        {
            get;
            set;
        }

        public NonlinearTopologyOptimization NonlinearTopologyOptimization
        {
            get;
            set;
        }

        public MeshSettings MeshSettings
        {
            get;
            set;
        }

        public ConcreteCrushingFailureCriteria ConcreteCrushingFailureCriteria
        {
            get;
            set;
        }

        public MaterialProperties MaterialProperties
        {
            get;
            set;
        }

        public CrossSectionProperties CrossSectionProperties
        {
            get;
            set;
        }

        public ReinforcementProperties ReinforcementProperties
        {
            get;
            set;
        }

        public AnchorageLengthReductionFactorForLongitudinalBarsACI AnchorageLengthReductionFactorForLongitudinalBars
        {
            get;
            set;
        }

        public AnchorageLengthReductionFactorForTransversalBarsACI AnchorageLengthReductionFactorForTransversalBars
        {
            get;
            set;
        }

        public MaterialFactorsACI MaterialFactors
        {
            get;
            set;
        }

        public DetailingRulesACI DetailingRules
        {
            get;
            set;
        }
    }

    [AddPrefix("ACI")]
    public class AnchorageLengthReductionFactorForLongitudinalBarsACI : AnchorageLengthReductionFactorForLongitudinalBars
    {
        public double DegreeHook90
        {
            get;
            set;
        }

        public double DegreeHook180
        {
            get;
            set;
        }
    }

    [AddPrefix("ACI")]
    public class AnchorageLengthReductionFactorForTransversalBarsACI : AnchorageLengthReductionFactorForTransversalBars
    {
        /// <summary>
        /// The hook factors here are declared separately from the longitudinal ones. The root
        /// property names keep DegreeHook90 and DegreeHook180 on the two classes under distinct
        /// keys.
        /// </summary>
        public double DegreeHook90
        {
            get;
            set;
        }

        public double DegreeHook135
        {
            get;
            set;
        }

        public double DegreeHook180
        {
            get;
            set;
        }
    }

    [AddPrefix("ACI")]
    public class MaterialFactorsACI
    {
        public double StrengthReductionCoefficientForConcrete
        {
            get;
            set;
        }

        public double StrengthReductionCoefficientForReinforcement
        {
            get;
            set;
        }
    }

    [AddPrefix("ACI")]
    public class DetailingRulesACI : DetailingRules
    {
        public double MandrelDiameterOfLongitudinalBars1
        {
            get;
            set;
        }

        public double MandrelDiameterOfLongitudinalBars2
        {
            get;
            set;
        }

        public double MandrelDiameterOfLongitudinalBars3
        {
            get;
            set;
        }
    }
}
