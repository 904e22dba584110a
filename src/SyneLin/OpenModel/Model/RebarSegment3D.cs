using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
    /// <summary>A segment of a bar polyline, given by its end point.</summary>
    [DataContract]
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(RebarSegment3DLine))]
    public abstract class RebarSegment3D
    {
        [DataMember]
        public RebarPoint3D EndPoint { get; set; }

        /// <summary>The end point under the other name callers use.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public RebarPoint3D PointEnd { get => EndPoint; set => EndPoint = value; }
    }
}
