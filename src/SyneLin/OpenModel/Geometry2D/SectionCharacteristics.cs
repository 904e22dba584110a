using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Geometry2D
{
    /// <summary>Cross-section characteristics of a section state (area, moments, section moduli, centre).</summary>
    [DataContract]
    [Serializable]
    public class SectionCharacteristics
    {
        [DataMember]
        public double A { get; set; }

        [DataMember]
        public double Ay { get; set; }

        [DataMember]
        public double Az { get; set; }

        [DataMember]
        public double Sy { get; set; }

        [DataMember]
        public double Sz { get; set; }

        [DataMember]
        public double Iy { get; set; }

        [DataMember]
        public double Iz { get; set; }

        [DataMember]
        public double Dyz { get; set; }

        [DataMember]
        public double Cgy { get; set; }

        [DataMember]
        public double Cgz { get; set; }

        [DataMember]
        public double Rgy { get; set; }

        [DataMember]
        public double Rgz { get; set; }

        [DataMember]
        public double E { get; set; }

        [DataMember]
        public double Wely { get; set; }

        [DataMember]
        public double Welz { get; set; }

        [DataMember]
        public double Wply { get; set; }

        [DataMember]
        public double Wplz { get; set; }

        [DataMember]
        public double Iw { get; set; }

        [DataMember]
        public double It { get; set; }

        [DataMember]
        public double Y0 { get; set; }

        [DataMember]
        public double Z0 { get; set; }
    }
}
