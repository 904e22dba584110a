using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    /// <summary>A section of a concrete member to check: the member, its reinforced section and its extremes.</summary>
    [DataContract]
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(StandardCheckSection))]
    [System.Xml.Serialization.XmlInclude(typeof(StagedCheckSection))]
    public abstract class CheckSection : OpenElementId
    {
        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public ReferenceElement CheckMember { get; set; }

        [DataMember]
        public ReferenceElement ReinfSection { get; set; }

        [DataMember]
        public List<CheckSectionExtreme> Extremes { get; set; } = new List<CheckSectionExtreme>();
    }
}
