using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Geometry3D
{
    /// <summary>A planar region: an outline and openings.</summary>
    [DataContract]
    [Serializable]
    public class Region3D : OpenElementId
    {
        public Region3D()
        {
        }

        [DataMember]
        public ReferenceElement Outline { get; set; }

        [DataMember]
        public List<ReferenceElement> Openings { get; set; } = new List<ReferenceElement>();
    }
}
