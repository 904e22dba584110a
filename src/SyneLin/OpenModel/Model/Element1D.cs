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

        // the segment, cross-sections and eccentricities under the other names callers use
        [System.Xml.Serialization.XmlIgnore]
        public ReferenceElement ShapeId { get => Segment; set => Segment = value; }

        [System.Xml.Serialization.XmlIgnore]
        public ReferenceElement CoordSystem { get => Segment; set => Segment = value; }

        [System.Xml.Serialization.XmlIgnore]
        public ReferenceElement CrossSectionId { get => CrossSectionBegin; set => CrossSectionBegin = value; }

        [System.Xml.Serialization.XmlIgnore]
        public ReferenceElement EndCrossSectionId { get => CrossSectionEnd; set => CrossSectionEnd = value; }

        [System.Xml.Serialization.XmlIgnore]
        public double EccentricityEy { get => EccentricityBeginY; set => EccentricityBeginY = value; }

        [System.Xml.Serialization.XmlIgnore]
        public double EccentricityEz { get => EccentricityBeginZ; set => EccentricityBeginZ = value; }
    }
}
