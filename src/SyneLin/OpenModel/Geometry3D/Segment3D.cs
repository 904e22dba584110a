using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Geometry3D
{
    /// <summary>A segment of a 3D line: its start and end points, referenced.</summary>
    [DataContract]
    [Serializable]
    [XmlInclude(typeof(LineSegment3D))]
    [XmlInclude(typeof(ArcSegment3D))]
    public class Segment3D : OpenElementId
    {
        public Segment3D()
        {
        }

        [DataMember]
        public ReferenceElement StartPoint { get; set; }

        [DataMember]
        public ReferenceElement EndPoint { get; set; }

        [DataMember]
        public CoordSystem LocalCoordinateSystem { get; set; }

        /// <summary>The local coordinate system (the same value as LocalCoordinateSystem).</summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public CoordSystem LocalCoordSystem
        {
            get { return LocalCoordinateSystem; }
            set { LocalCoordinateSystem = value; }
        }

        // the end points under the other names callers use
        [System.Xml.Serialization.XmlIgnore]
        public ReferenceElement StartPointId { get => StartPoint; set => StartPoint = value; }

        [System.Xml.Serialization.XmlIgnore]
        public ReferenceElement EndPointId { get => EndPoint; set => EndPoint = value; }
    }
}
