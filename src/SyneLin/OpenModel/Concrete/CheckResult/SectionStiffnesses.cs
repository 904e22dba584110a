using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete.CheckResult
{
    /// <summary>Stiffnesses of a section state.</summary>
    [DataContract]
    [Serializable]
    public class SectionStiffnesses
    {
        [DataMember]
        public double Alfa { get; set; }

        [DataMember]
        public double EAx { get; set; }

        [DataMember]
        public double EccX { get; set; }

        [DataMember]
        public double EccY { get; set; }

        [DataMember]
        public double EccZ { get; set; }

        [DataMember]
        public double EIy { get; set; }

        [DataMember]
        public double EIz { get; set; }

        [DataMember]
        public double EDyz { get; set; }

        [DataMember]
        public double GAy { get; set; }

        [DataMember]
        public double GAz { get; set; }

        [DataMember]
        public double GIx { get; set; }
    }
}
