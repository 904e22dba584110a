using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
    /// <summary>The shape of a reinforcement bar: its polyline and hooks.</summary>
    [DataContract]
    [Serializable]
    public class RebarShape : OpenElementId
    {
        [DataMember]
        public RebarPolyLine3D Geometry { get; set; }

        [DataMember]
        public RebarHookBend StartHook { get; set; }

        [DataMember]
        public RebarHookBend EndHook { get; set; }

        // the geometry under the other names callers use
        [System.Xml.Serialization.XmlIgnore]
        public RebarPolyLine3D Trajectory3D { get => Geometry; set => Geometry = value; }

        [System.Xml.Serialization.XmlIgnore]
        public RebarPolyLine3D Start { get => Geometry; set => Geometry = value; }

        /// <summary>The shape code and shape properties the shape follows.</summary>
        [DataMember]
        public ReferenceElement ShapeCodeRef { get; set; }

        [DataMember]
        public ReferenceElement ShapePropertiesRef { get; set; }
    }
}
