using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
    [DataContract]
    [Serializable]
    public class RebarGeneral : OpenElementId
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public RebarGeneralType RebarGeneralType { get; set; }

        [DataMember]
        public double Diameter { get; set; }

        [DataMember]
        public ReferenceElement Material { get; set; }

        [DataMember]
        public ReferenceElement Shape { get; set; }

        [DataMember]
        public Vector3D LeverArm { get; set; }

        [DataMember]
        public Vector3D BarXDir { get; set; }

        [DataMember]
        public Vector3D NormalVectorInsertionStart { get; set; }
    }
}
