using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
    /// <summary>A point of a bar polyline with the bending radius there.</summary>
    [DataContract]
    [Serializable]
    public class RebarPoint3D
    {
        [DataMember]
        public double X { get; set; }

        [DataMember]
        public double Y { get; set; }

        [DataMember]
        public double Z { get; set; }

        [DataMember]
        public double BendingRadius { get; set; }

        // the bending radius under the other names callers use
        [System.Xml.Serialization.XmlIgnore]
        public double Radius { get => BendingRadius; set => BendingRadius = value; }

        /// <summary>Bending diameter: twice the bending radius.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public double Diameter { get => 2.0 * BendingRadius; set => BendingRadius = value / 2.0; }
    }
}
