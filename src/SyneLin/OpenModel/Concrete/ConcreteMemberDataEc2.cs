using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    /// <summary>Data of a concrete member for EC2.</summary>
    [DataContract]
    [Serializable]
    public class ConcreteMemberDataEc2 : ConcreteMemberData
    {
        [DataMember]
        public double CoeffKxForWmax { get; set; }

        [DataMember]
        public DeflectionRequirementEc2 DeflectionRequirement { get; set; }

        [DataMember]
        public ColumnDataEc2 ColumnData { get; set; }

        [DataMember]
        public ExposureClassesDataEc2 ExposureClassesData { get; set; }

        [DataMember]
        public BeamDataEc2 BeamData { get; set; }

        [DataMember]
        public CalculationSetup CalculationSetup { get; set; }
    }
}
