using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    /// <summary>Data of a concrete member shared by the codes.</summary>
    [DataContract]
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(ConcreteMemberDataEc2))]
    public abstract class ConcreteMemberData : OpenElementId
    {
        [DataMember]
        public ConcreteMemberType MemberType { get; set; }

        [DataMember]
        public TwoWaySlabType TwoWaySlabType { get; set; }

        [DataMember]
        public TimeAxis TimeAxis { get; set; }

        [DataMember]
        public double RelativeHumidity { get; set; }

        [DataMember]
        public InputValue CreepCoeffInfinityValue { get; set; }

        [DataMember]
        public double CreepCoeffInfinity { get; set; }

        [DataMember]
        public MemberImportance MemberImportance { get; set; }
    }
}
