using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.CheckResult
{
    [DataContract]
    [Serializable]
    public abstract class ConcreteSLSCheckResultStiffness : ConcreteCheckResultBase
    {
        [DataMember]
        public SectionStiffnesses LinearStiffness { get; set; }

        [DataMember]
        public SectionStiffnesses Stiffness { get; set; }

        [DataMember]
        public SectionStiffnesses StiffnessI { get; set; }

        [DataMember]
        public SectionStiffnesses StiffnessII { get; set; }

        [DataMember]
        public SectionCharacteristics CharacteristicsI { get; set; }

        [DataMember]
        public SectionCharacteristics CharacteristicsII { get; set; }

        [DataMember]
        public ResultOfInternalForces Fr { get; set; }
    }
}
