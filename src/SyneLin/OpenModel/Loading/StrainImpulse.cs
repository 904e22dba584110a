using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Loading
{
    /// <summary>Strain and curvatures of a strain load.</summary>
    [DataContract]
    [Serializable]
    public class StrainImpulse
    {
        [DataMember]
        public double Exx { get; set; }

        [DataMember]
        public double Kyy { get; set; }

        [DataMember]
        public double Kzz { get; set; }

        [DataMember]
        public double Gxy { get; set; }

        [DataMember]
        public double Gxz { get; set; }

        [DataMember]
        public double KTW { get; set; }
    }
}
