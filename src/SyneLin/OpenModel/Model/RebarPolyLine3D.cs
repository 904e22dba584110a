using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
    /// <summary>The polyline of a bar: a start point and segments.</summary>
    [DataContract]
    [Serializable]
    public class RebarPolyLine3D
    {
        [DataMember]
        public RebarPoint3D StartPoint { get; set; }

        [DataMember]
        public List<RebarSegment3D> Segments { get; set; } = new List<RebarSegment3D>();
    }
}
