using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
    [DataContract]
    [Serializable]
    public class Element1D : OpenElementId
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public ReferenceElement Segment { get; set; }

        [DataMember]
        public ReferenceElement CrossSectionBegin { get; set; }

        [DataMember]
        public ReferenceElement CrossSectionEnd { get; set; }

        [DataMember]
        public double RotationRx { get; set; }

        [DataMember]
        public double EccentricityBeginX { get; set; }

        [DataMember]
        public double EccentricityBeginY { get; set; }

        [DataMember]
        public double EccentricityBeginZ { get; set; }

        [DataMember]
        public double EccentricityEndX { get; set; }

        [DataMember]
        public double EccentricityEndY { get; set; }

        [DataMember]
        public double EccentricityEndZ { get; set; }
    }
}
