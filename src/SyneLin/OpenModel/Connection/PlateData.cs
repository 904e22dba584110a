using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.Connection
{
    /// <summary>A plate of a connection: its placement, thickness, material and region.</summary>
    [DataContract]
    [Serializable]
    public class PlateData : OpenElementId
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string OriginalModelId { get; set; }

        [DataMember]
        public double Thickness { get; set; }

        /// <summary>Name of the material.</summary>
        [DataMember]
        public string Material { get; set; }

        [DataMember]
        public Point3D Origin { get; set; }

        [DataMember]
        public Vector3D AxisX { get; set; }

        [DataMember]
        public Vector3D AxisY { get; set; }

        [DataMember]
        public Vector3D AxisZ { get; set; }

        [DataMember]
        public Region2D Geometry { get; set; }

        [DataMember]
        public string Region { get; set; }

        [DataMember]
        public bool IsNegativeObject { get; set; }

        // the axes under the other names callers use
        [System.Xml.Serialization.XmlIgnore]
        public Vector3D DirectionPlus1 { get => AxisX; set => AxisX = value; }

        [System.Xml.Serialization.XmlIgnore]
        public Vector3D DirectionPlus2 { get => AxisY; set => AxisY = value; }

        [System.Xml.Serialization.XmlIgnore]
        public Vector3D NormalVector { get => AxisZ; set => AxisZ = value; }

        /// <summary>Whether the plate is a gusset plate, and whether it is a notch.</summary>
        [DataMember]
        public bool Gusset { get; set; }

        [DataMember]
        public bool Notch { get; set; }
    }
}
