using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Geometry2D
{
    /// <summary>A 2D arc segment through a point.</summary>
    [DataContract]
    [Serializable]
    public class ArcSegment2D : Segment2D
    {
        [DataMember]
        public Point2D Point { get; set; }
    }
}
