using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.Connection
{
    /// <summary>A grid of bolts: the fastener, its placement and the bolt positions.</summary>
    [DataContract]
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(AnchorGrid))]
    public class BoltGrid : OpenElementId
    {
        [DataMember]
        public Point3D Origin { get; set; }

        [DataMember]
        public Vector3D AxisX { get; set; }

        [DataMember]
        public Vector3D AxisY { get; set; }

        [DataMember]
        public Vector3D AxisZ { get; set; }

        [DataMember]
        public List<Point3D> Positions { get; set; } = new List<Point3D>();

        [DataMember]
        public List<string> ConnectedPartIds { get; set; } = new List<string>();

        [DataMember]
        public double Diameter { get; set; }

        [DataMember]
        public double HeadDiameter { get; set; }

        [DataMember]
        public double DiagonalHeadDiameter { get; set; }

        [DataMember]
        public double HeadHeight { get; set; }

        [DataMember]
        public double BoreHole { get; set; }

        [DataMember]
        public double TensileStressArea { get; set; }

        [DataMember]
        public double NutThickness { get; set; }

        [DataMember]
        public double AnchorLen { get; set; }

        /// <summary>Name of the material.</summary>
        [DataMember]
        public string Material { get; set; }

        /// <summary>Name of the standard (bolt assembly).</summary>
        [DataMember]
        public string Standard { get; set; }

        [DataMember]
        public BoltShearType BoltInteraction { get; set; }

        [DataMember]
        public bool ShearInThread { get; set; }

        // the interaction under the other names callers use
        [System.Xml.Serialization.XmlIgnore]
        public BoltShearType Shear { get => BoltInteraction; set => BoltInteraction = value; }

        [System.Xml.Serialization.XmlIgnore]
        public BoltShearType ShearType { get => BoltInteraction; set => BoltInteraction = value; }
    }
}
