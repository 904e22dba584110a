using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Geometry3D
{
    /// <summary>A circular arc segment through a point.</summary>
    [DataContract]
    [Serializable]
    public class ArcSegment3D : Segment3D
    {
        [DataMember]
        public ReferenceElement Point { get; set; }
    }
}
