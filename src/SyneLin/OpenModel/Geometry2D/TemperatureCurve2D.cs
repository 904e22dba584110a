using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Geometry2D
{
    /// <summary>A temperature curve: points of temperature against time.</summary>
    [DataContract]
    [Serializable]
    public class TemperatureCurve2D : OpenElementId
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public List<Point2D> Points { get; set; } = new List<Point2D>();

        /// <summary>The points of the curve.</summary>
        public IEnumerable<Point2D> GetPoints() => Points;
    }
}
