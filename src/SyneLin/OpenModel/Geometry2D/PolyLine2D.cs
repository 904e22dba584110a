using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Geometry2D
{
    /// <summary>A 2D polyline: start point and segments.</summary>
    [DataContract]
    [Serializable]
    public class PolyLine2D
    {
        public PolyLine2D()
        {
        }

        [DataMember]
        public Point2D StartPoint { get; set; }

        [DataMember]
        public List<Segment2D> Segments { get; set; } = new List<Segment2D>();

        // the start point and segments under the other names callers use
        [System.Xml.Serialization.XmlIgnore]
        public Point2D PointFirst { get => StartPoint; set => StartPoint = value; }

        [System.Xml.Serialization.XmlIgnore]
        public List<Segment2D> Path { get => Segments; set => Segments = value; }
    }
}
