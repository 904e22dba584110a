using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.Connection
{
    /// <summary>A weld of a connection along a line between connected parts.</summary>
    [DataContract]
    [Serializable]
    public class WeldData : OpenElementId
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public double Thickness { get; set; }

        [DataMember]
        public WeldType WeldType { get; set; }

        [DataMember]
        public List<string> ConnectedPartIds { get; set; } = new List<string>();

        [DataMember]
        public Point3D Start { get; set; }

        [DataMember]
        public Point3D End { get; set; }
    }
}
