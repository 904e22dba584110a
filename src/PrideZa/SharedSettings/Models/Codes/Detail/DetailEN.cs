/*
 * Declares the EN detail settings root and the Shared-prefixed classes it has in common with
 * DetailACI, as plain property trees for KeyBuilder. Every leaf is a bool, int, double or string,
 * which IConvertersProvider always treats as final, so each leaf yields one key and class-typed
 * properties are expanded. A leaf's key parts are the root property name, the AddPrefix value of
 * the class that declares the leaf, the leaf name, then a version. The EN subclasses therefore mix
 * EN-prefixed new members with Shared-prefixed inherited ones.
 */
using PrideZa.SharedSettings.Attributes;

namespace PrideZa.SharedSettings.Models.Codes.Detail
{
    /// <summary>
    /// The root has no AddPrefix, so its property names start each key. It differs from DetailACI
    /// in using AnalysisAndChecksEN, the EN anchorage and material factor classes,
    /// StressLimitationEN and the plain DetailingRules. Where both roots have a property of the
    /// same name and type, they produce the same keys.
    /// </summary>
    public class DetailEN : IRoot
    {
        public NewEntitiesAndOperations NewEntitiesAndOperations
        {
            get;
            set;
        }

        /// <summary>
        /// AnalysisAndChecks.MaximumNumberOfIterations keeps Shared and matches the DetailACI key.
        /// NumberOfPrestressingIncrements instead yields the parts AnalysisAndChecks, EN,
        /// NumberOfPrestressingIncrements.
        /// </summary>
        public AnalysisAndChecksEN AnalysisAndChecks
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

        public AnchorageLengthReductionFactorForLongitudinalBarsEN AnchorageLengthReductionFactorForLongitudinalBars
        {
            get;
            set;
        }

        public AnchorageLengthReductionFactorForTransversalBarsEN AnchorageLengthReductionFactorForTransversalBars
        {
            get;
            set;
        }

        /// <summary>
        /// MaterialFactorsEN has no shared base, so its four leaves all carry EN and never coincide
        /// with the ACI factors under this same property name.
        /// </summary>
        public MaterialFactorsEN MaterialFactors
        {
            get;
            set;
        }

        /// <summary>
        /// DetailACI declares no counterpart, so these sixteen keys appear only under the EN root.
        /// </summary>
        public StressLimitationEN StressLimitation
        {
            get;
            set;
        }

        /// <summary>
        /// Using the base class means no mandrel keys for longitudinal bars here. The two stirrup
        /// keys coincide with DetailACI's.
        /// </summary>
        public DetailingRules DetailingRules
        {
            get;
            set;
        }
    }

    [AddPrefix("EN")]
    public class AnalysisAndChecksEN : AnalysisAndChecks
    {
        public int NumberOfPrestressingIncrements
        {
            get;
            set;
        }
    }
    
    [AddPrefix("EN")]
    public class AnchorageLengthReductionFactorForLongitudinalBarsEN : AnchorageLengthReductionFactorForLongitudinalBars
    {
        public double StandardBend
        {
            get;
            set;
        }

        public double StandardHook
        {
            get;
            set;
        }

        public double StandardLoop
        {
            get;
            set;
        }

        public double WeldedTransverseBar
        {
            get;
            set;
        }
    }

    [AddPrefix("EN")]
    public class AnchorageLengthReductionFactorForTransversalBarsEN : AnchorageLengthReductionFactorForTransversalBars
    {
        public double StandardHook
        {
            get;
            set;
        }

        public double StandardBend
        {
            get;
            set;
        }

        public double TwoWeldedTransverseBars
        {
            get;
            set;
        }

        public double WeldedTransverseBar
        {
            get;
            set;
        }
    }

    [AddPrefix("EN")]
    public class MaterialFactorsEN
    {
        public double PartialFactorForConcrete
        {
            get;
            set;
        }

        public double PartialFactorForReinforcement
        {
            get;
            set;
        }

        public double LongTermEffectOnTheCompressiveStrengthCoefficient
        {
            get;
            set;
        }

        public double RatioOfDesignAndCharacteristicsStrainLimit
        {
            get;
            set;
        }
    }

    [AddPrefix("EN")]
    public class StressLimitationEN
    {
        public bool CheckMaximalTensileStressInTheTendonK1K2
        {
            get;
            set;
        }

        public double MaximalTensileStressInTheTendonK1
        {
            get;
            set;
        }

        public double MaximalTensileStressInTheTendonK2
        {
            get;
            set;
        }

        public bool CheckMaximalTensileStressInTheTendonK7K8
        {
            get;
            set;
        }

        public double MaximalTensileStressInTheTendonK7
        {
            get;
            set;
        }

        public double MaximalTensileStressInTheTendonK8
        {
            get;
            set;
        }

        public bool CheckMaximumCompressiveStressInConcreteK1
        {
            get;
            set;
        }

        public double MaximumCompressiveStressInConcreteK1
        {
            get;
            set;
        }

        public bool CheckCoefficientForCalculationOfTheStressInTheConcreteK2
        {
            get;
            set;
        }

        public double CoefficientForCalculationOfTheStressInTheConcreteK2
        {
            get;
            set;
        }

        public bool NeglectStressCheckForConcreteInPLA
        {
            get;
            set;
        }

        public bool CheckMaximalTensileStressInTheReinforcementK3
        {
            get;
            set;
        }

        public double MaximalTensileStressInTheReinforcementK3
        {
            get;
            set;
        }

        public bool CheckMaximalTensileStressInTheTendonK5
        {
            get;
            set;
        }

        public double MaximalTensileStressInTheTendonK5
        {
            get;
            set;
        }

        public bool NeglectDecompressionCheck
        {
            get;
            set;
        }
    }

    [AddPrefix("Shared")]
    public class NewEntitiesAndOperations
    {
        public string PreferredDimensionsForNewEntities
        {
            get;
            set;
        }
    }

    [AddPrefix("Shared")]
    public class AnalysisAndChecks
    {
        public bool StopAtLimitStrainSlip
        {
            get;
            set;
        }

        public bool IrregularIncrements
        {
            get;
            set;
        }

        public int NumberOfPermanentIncrements
        {
            get;
            set;
        }

        public int NumberOfVariableIncrements
        {
            get;
            set;
        }
 
        public int MaximumNumberOfIterations
        {
            get;
            set;
        }

        public int MaximumNumberOfLoadStepBisections
        {
            get;
            set;
        }

        public int MaximumNumberOfDivergedIterations
        {
            get;
            set;
        }
    }

    [AddPrefix("Shared")]
    public class AnchorageSettings
    {
        public bool VerifyAnchorageLength
        {
            get;
            set;
        }

        public double FbdMultiplier
        {
            get;
            set;
        }

        public double BondElasticStiffnessCoefficient
        {
            get;
            set;
        }

        public double BondHardeningCoefficientRf
        {
            get;
            set;
        }

        public double LimitSlipMultiplier
        {
            get;
            set;
        }

        public double BarEndSpringHardeningCoefficient
        {
            get;
            set;
        }

        public double TendonFbdMultiplier
        {
            get;
            set;
        }

        public double TendonBondElasticStiffnessCoefficientKg
        {
            get;
            set;
        }

        public double TendonBondHardeningCoefficientRf
        {
            get;
            set;
        }

        public double TendonLimitSlipMultiplier
        {
            get;
            set;
        }

        public double TendonTransmissionLengthCoefficient
        {
            get;
            set;
        }

        public double TendonTransmissionLengthCoefficientHalf
        {
            get;
            set;
        }
    }

    [AddPrefix("Shared")]
    public class TensionStiffeningAndSLS
    {
        public double DiameterOfTheCircle
        {
            get;
            set;
        }

        public double MinimumOverlapping
        {
            get;
            set;
        }

        public bool ConstantCrackSpacingInLocalGroup
        {
            get;
            set;
        }

        public double GroupDistance
        {
            get;
            set;
        }

        public double CrackSpacingCoefficient
        {
            get;
            set;
        }

        public int InitialReinforcementStiffnessMultiplier
        {
            get;
            set;
        }

        public int CrackWidthCrackSpacingCoefficient
        {
            get;
            set;
        }

        public bool CrackWidthConsiderConcreteStiffness
        {
            get;
            set;
        }

        public bool CrackWidthCalculationForNonautomaticTension
        {
            get;
            set;
        }
    }

    [AddPrefix("Shared")]
    public class TopologyOptimization
    {
        public int CalculatedVolumeLevels
        {
            get;
            set;
        }

        public double MinimalEffectiveVolume
        {
            get;
            set;
        }

        public double MinimalDensityAtNode
        {
            get;
            set;
        }

        public int MaximalDensityAtNode
        {
            get;
            set;
        }
    }

    [AddPrefix("Shared")]
    public class NonlinearTopologyOptimization
    {
        public int CalculatedVolumeLevels
        {
            get;
            set;
        }

        public double MinimalEffectiveVolume
        {
            get;
            set;
        }

        public double InitialEffectiveVolume
        {
            get;
            set;
        }

        public double MinimalVolumeFractionInElement
        {
            get;
            set;
        }

        public double MaximalVolumeFractionInElement
        {
            get;
            set;
        }

        public int NumberOfDirections
        {
            get;
            set;
        }
    }

    [AddPrefix("Shared")]
    public class MeshSettings
    {
        public double MaximalSizeOfElement
        {
            get;
            set;
        }

        public int MinimalNumberOfElementsPerSmallerDimension
        {
            get;
            set;
        }

        public double MultiplierOfDefaultMeshSize
        {
            get;
            set;
        }

        public bool StandardRestriction
        {
            get;
            set;
        }
    }

    [AddPrefix("Shared")]
    public class ConcreteCrushingFailureCriteria
    {
        public bool UseConcreteSoftenning
        {
            get;
            set;
        }
    }

    [AddPrefix("Shared")]
    public class MaterialProperties
    {
        public bool ConcreteBritlenessReductionFactorForPlasticCalculation
        {
            get;
            set;
        }

    }

    [AddPrefix("Shared")]
    public class CrossSectionProperties
    {
        public double MultiplierOfFlangeDepth
        {
            get;
            set;
        }
    }

    [AddPrefix("Shared")]
    public class ReinforcementProperties
    {
        public double MaximumAngle
        {
            get;
            set;
        }
    }

    [AddPrefix("Shared")]
    public class AnchorageLengthReductionFactorForLongitudinalBars
    {
        public double BasicAnchorage
        {
            get;
            set;
        }

        public double PerfectBond
        {
            get;
            set;
        }

        public double ContinuousBar
        {
            get;
            set;
        }
    }

    [AddPrefix("Shared")]
    public class AnchorageLengthReductionFactorForTransversalBars
    {
        public double BasicAnchorage
        {
            get;
            set;
        }

        public double ContinuousBar
        {
            get;
            set;
        }

        public double SufficentlyOverlap
        {
            get;
            set;
        }
    }

    [AddPrefix("Shared")]
    public class DetailingRules
    {
        public double MandrelDiameterOfStirrups1
        {
            get;
            set;
        }

        public double MandrelDiameterOfStirrups2
        {
            get;
            set;
        }
    }
}
