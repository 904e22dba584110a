using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
    /// <summary>A bent hook at an end of a bar.</summary>
    [DataContract]
    [Serializable]
    public class RebarHookBend
    {
        [DataMember]
        public Vector3D Normal { get; set; }

        [DataMember]
        public double Radius { get; set; }

        [DataMember]
        public double Angle { get; set; }

        [DataMember]
        public double Length { get; set; }

        [DataMember]
        public Vector3D DirectionVector { get; set; }

        /// <summary>Diameter of the bend: twice its radius.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public double BendingDiameter { get => 2.0 * Radius; set => Radius = value / 2.0; }
    }
}
