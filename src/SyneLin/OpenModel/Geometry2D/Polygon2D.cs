using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Geometry2D
{
    /// <summary>A closed polygon given by its points.</summary>
    [DataContract]
    [Serializable]
    public class Polygon2D : OpenElementId
    {
        [DataMember]
        public List<Point2D> Points { get; set; } = new List<Point2D>();

        /// <summary>The points under the other name callers use.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<Point2D> Path { get => Points; set => Points = value; }

        public IEnumerable<Point2D> GetPoints() => Points;
    }
}
