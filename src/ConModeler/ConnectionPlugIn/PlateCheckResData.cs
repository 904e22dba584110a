/*
 * Holds the results of one plate check, together with the material strengths, code-specific safety
 * factors, fire reduction factors and analysis flags that went into it. Every listed property is a
 * data contract member, so the whole set is serialized. Static Copy moves all values from one
 * instance onto another.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ConModeler.DataProviderService;
using SyneLin.ConnectionCalculator.FireDesign;

namespace ConModeler.ConnectionPlugIn
{
    [DataContract]
    public class PlateCheckResData : BaseCheckResData
    {
        [DataMember]
        public double MaxStress { get; set; }
        [DataMember]
        public double MaxStrain { get; set; }
        [DataMember]
        public double Thickness { get; set; }
        [DataMember]
        public IList<int> Items { get; set; } = new List<int>();
        [DataMember]
        public string MaterialName { get; set; }
        [DataMember]
        public double MaterialFyWithoutReduction { get; set; }
        [DataMember]
        public double MaterialFy { get; set; }
        [DataMember]
        public double MaterialDesignFy { get; set; }
        [DataMember]
        public double MaterialFuWithoutReduction { get; set; }
        [DataMember]
        public double MaterialModulusOfElasticity { get; set; }
        [DataMember]
        public double OverstrengthFactor { get; set; } = double.NaN;
        [DataMember]
        public double MaterialFyForCapacityDesign { get; set; }
        [DataMember]
        public double StrainHardeningFactor { get; set; } = double.NaN;
        [DataMember]
        public double Cf { get; set; } = double.NaN;
        [DataMember]
        public double GammaMfi { get; set; } = double.NaN;
        [DataMember]
        public double MaterialSafetyFactorForFire { get; set; } = double.NaN;
        [DataMember]
        public double MaterialServiceFactorGammaC_RUS { get; set; } = double.NaN;
        [DataMember]
        public double MaterialSafetyFactorGammaM_RUS { get; set; } = double.NaN;
        [DataMember]
        public double MaterialFyReducedByGammaM_RUS { get; set; } = double.NaN;
        [DataMember]
        public double ConnectionCoefficient_CHN { get; set; } = double.NaN;
        [DataMember]
        public double MaterialSafetyFactor { get; set; } = double.NaN;
        [DataMember]
        public double MaterialSafetyFactorHT { get; set; } = double.NaN;
        [DataMember]
        public bool IsDissipativeItem { get; set; }
        [DataMember]
        public double MaterialSafetyFactorGammaM1_HKG { get; set; } = double.NaN;
        [DataMember]
        public double MaterialSafetyFactorGammaM2_HKG { get; set; } = double.NaN;
        [DataMember]
        public bool IsHSSReduction { get; set; }
        [DataMember]
        public double ReductionFactorKyTheta { get; set; } = double.NaN;
        [DataMember]
        public double ReductionFactorKpTheta { get; set; } = double.NaN;
        [DataMember]
        public double ReductionFactorKETheta { get; set; } = double.NaN;
        [DataMember]
        public bool IsAnalysisTypeFIR { get; set; }
        [DataMember]
        public bool IsAnalysisTypeHT { get; set; }
        [DataMember]
        public double ContactStress { get; set; }
        [DataMember]
        public double LimitPlasticStrain { get; set; }
        [DataMember]
        public double FireTemperature { get; set; }
        [DataMember]
        public FireTemperatureCalculationData FireTemperatureCalculationData { get; set; }
        [DataMember]
        public double ProportionalLimit { get; set; }
        [DataMember]
        public double SlopeOfLinearElasticRange { get; set; }
        /// <summary>
        /// Source comes first and target second, the reverse of the call below. Only the target is
        /// modified.
        /// </summary>
        public static void Copy(PlateCheckResData from, PlateCheckResData to)
        {
            to.CopyPropertiesFrom(from);
        }
    }
}
