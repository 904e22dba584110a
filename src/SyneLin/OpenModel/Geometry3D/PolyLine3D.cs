using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Geometry3D
{
    /// <summary>A chain of segments.</summary>
    [DataContract]
    [Serializable]
    public class PolyLine3D : OpenElementId
    {
        [DataMember]
        public List<ReferenceElement> Segments { get; set; } = new List<ReferenceElement>();
    }
}
