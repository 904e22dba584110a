using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>What the connection a template was made from used: its members, cross-sections and materials.</summary>
    [DataContract]
    public class SourceConnectionInfo
    {
        [DataMember]
        public List<MemberInTemplate> Members { get; set; }

        [DataMember]
        public List<CrossSectionInTemplate> CrossSections { get; set; }

        [DataMember]
        public MaterialsInTemplate MaterialsInTemplate { get; set; }
    }
}
