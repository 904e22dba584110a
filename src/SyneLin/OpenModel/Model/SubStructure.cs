using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Model
{
    /// <summary>A substructure: its connection points, and the design members connected to it and bearing it.</summary>
    [DataContract]
    [Serializable]
    public class SubStructure : OpenElementId
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public List<ReferenceElement> ReferenceElements { get; set; } = new List<ReferenceElement>();

        [DataMember]
        public List<DesignMemberInSubStructure> DesignMembersNS { get; set; } = new List<DesignMemberInSubStructure>();

        [DataMember]
        public List<DesignMemberInSubStructure> BearingMembers { get; set; } = new List<DesignMemberInSubStructure>();
    }
}
