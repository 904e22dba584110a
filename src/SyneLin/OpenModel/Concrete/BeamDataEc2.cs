using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    /// <summary>Beam data of an EC2 concrete member (deflection checks).</summary>
    [DataContract]
    [Serializable]
    public class BeamDataEc2
    {
        [DataMember]
        public TypeOfCalculationDeflection TypeOfCalculation { get; set; }

        [DataMember]
        public double Ln { get; set; }

        [DataMember]
        public double BeamSpanLength { get; set; }

        [DataMember]
        public TypeOfSupportConditions TypeOfSupportLeft { get; set; }

        [DataMember]
        public TypeOfSupportConditions TypeOfSupportRight { get; set; }

        [DataMember]
        public double WidthOfSupportLeft { get; set; }

        [DataMember]
        public double WidthOfSupportRight { get; set; }

        [DataMember]
        public TypeDeflectionSheme DeflectionSheme { get; set; }

        [DataMember]
        public bool CheckLimitDeflection { get; set; }

        [DataMember]
        public bool IsUserLimitDeflection { get; set; }

        [DataMember]
        public double UserLimitDeflection { get; set; }

        [DataMember]
        public bool CheckLimitDeflRheoEffects { get; set; }

        [DataMember]
        public double UserLimitDeflRheoEffects { get; set; }

        [DataMember]
        public bool IsAbsValueLimitDeflection { get; set; }

        [DataMember]
        public double RequiredCamber { get; set; }

        [DataMember]
        public bool IsYDirectionData { get; set; }
    }
}
