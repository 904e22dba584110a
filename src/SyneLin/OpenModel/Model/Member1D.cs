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

        /// <summary>The releases at the start and at the end of the member.</summary>
        [DataMember]
        public ReferenceElement StartReleaseRef { get; set; }

        [DataMember]
        public ReferenceElement EndReleaseRef { get; set; }

        /// <summary>The polyline the member follows.</summary>
        [DataMember]
        public ReferenceElement ReferenceSkeleton { get; set; }

        // the id, name, type, elements and cross-section under the other names callers use
        [System.Xml.Serialization.XmlIgnore]
        public Member1DType MemberType1D { get => Member1DType; set => Member1DType = value; }

        [System.Xml.Serialization.XmlIgnore]
        public List<ReferenceElement> ReferenceElements { get => Elements1D; set => Elements1D = value; }

        [System.Xml.Serialization.XmlIgnore]
        public ReferenceElement SectionAssignment { get => CrossSection; set => CrossSection = value; }

        [System.Xml.Serialization.XmlIgnore]
        public ReferenceElement ReferenceElement { get => CrossSection; set => CrossSection = value; }

        public string GetNameForView() => Name;
    }
}
