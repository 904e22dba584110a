using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
    [DataContract]
    [Serializable]
    public class Member1D : OpenElementId
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public Member1DType Member1DType { get; set; }

        [DataMember]
        public List<ReferenceElement> Elements1D { get; set; } = new List<ReferenceElement>();

        [DataMember]
        public ReferenceElement CrossSection { get; set; }
    }
}
