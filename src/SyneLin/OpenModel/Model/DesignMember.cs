using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Model
{
    /// <summary>A design member: the members checked as one, and where it comes from (kept as its value).</summary>
    [DataContract]
    [Serializable]
    public class DesignMember : OpenElementId
    {
        [DataMember]
        public int DesignMemberSource { get; set; }

        [DataMember]
        public List<ReferenceElement> Member1DRefs { get; set; } = new List<ReferenceElement>();
    }
}
