using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;

namespace SyneLin.OpenModel.CrossSection
{
    /// <summary>A component of a cross-section: its region, material and construction phase.</summary>
    [DataContract]
    [Serializable]
    public class CssComponent : OpenElementId
    {
        [DataMember]
        public Region2D Geometry { get; set; }

        [DataMember]
        public ReferenceElement Material { get; set; }

        [DataMember]
        public int Phase { get; set; }
    }
}
