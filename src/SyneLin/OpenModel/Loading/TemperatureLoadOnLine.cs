using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Geometry2D;

namespace SyneLin.OpenModel.Loading
{
    /// <summary>A temperature load on a segment: the temperature curve, the edges it acts on and the acting temperatures.</summary>
    [DataContract]
    [Serializable]
    public class TemperatureLoadOnLine : OpenElementId
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public ReferenceElement ObjectReference { get; set; }

        [DataMember]
        public string PropertyReference { get; set; }

        [DataMember]
        public bool ConnectedMembersLoad { get; set; }

        [DataMember]
        public TemperatureDirection Direction { get; set; }

        [DataMember]
        public TemperatureCurve2D Curve2dPoint { get; set; }

        [DataMember]
        public List<CrossSectionComponentEdges> CrossSectionEdgeData { get; set; } = new List<CrossSectionComponentEdges>();

        [DataMember]
        public double Acting { get; set; }

        [DataMember]
        public double ActingAmbient { get; set; }
    }
}
