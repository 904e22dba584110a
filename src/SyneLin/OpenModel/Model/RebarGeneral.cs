using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
    [DataContract]
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(RebarSingle))]
    [System.Xml.Serialization.XmlInclude(typeof(RebarStirrups))]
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

        /// <summary>The member the bar lies in.</summary>
        [DataMember]
        public ReferenceElement Member { get; set; }

        /// <summary>Id of the group of bars the bar belongs to.</summary>
        [DataMember]
        public int GroupId { get; set; }

        // the type, shape, material and member under the other names callers use
        [System.Xml.Serialization.XmlIgnore]
        public RebarGeneralType RebarType { get => RebarGeneralType; set => RebarGeneralType = value; }

        [System.Xml.Serialization.XmlIgnore]
        public ReferenceElement Segment { get => Shape; set => Shape = value; }

        [System.Xml.Serialization.XmlIgnore]
        public ReferenceElement RebarShape { get => Shape; set => Shape = value; }

        [System.Xml.Serialization.XmlIgnore]
        public ReferenceElement ShapeRef { get => Shape; set => Shape = value; }

        [System.Xml.Serialization.XmlIgnore]
        public ReferenceElement MaterialReinforcementRef { get => Material; set => Material = value; }

        [System.Xml.Serialization.XmlIgnore]
        public ReferenceElement ReferenceMember { get => Member; set => Member = value; }

        /// <summary>The reinforced cross-section the bar belongs to, and its position in it.</summary>
        [DataMember]
        public ReferenceElement CrossSectionRebarRef { get; set; }

        [DataMember]
        public ReferenceElement PositionRef { get; set; }
    }
}
