using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.CrossSection
{
    /// <summary>A cross-section given by its type and parameters.</summary>
    [DataContract]
    [Serializable]
    public class CrossSectionParameter : CrossSection
    {
        [DataMember]
        public CrossSectionType CrossSectionType { get; set; }

        [DataMember]
        public List<Parameter> Parameters { get; set; } = new List<Parameter>();

        [DataMember]
        public ReferenceElement Material { get; set; }
    }
}
