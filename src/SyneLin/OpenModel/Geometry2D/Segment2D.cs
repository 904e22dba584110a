using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Geometry2D
{
    /// <summary>Base of 2D segments: the end point.</summary>
    [DataContract]
    [Serializable]
    public abstract class Segment2D
    {
        [DataMember]
        public Point2D EndPoint { get; set; }

        /// <summary>The end point under the other name callers use.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public Point2D PointEnd { get => EndPoint; set => EndPoint = value; }
    }
}
