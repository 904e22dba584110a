using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    public partial class MemberGeneralWeldData
    {
        /// <summary>Script (path) of the primary welded part.</summary>
        [DataMember]
        public string PrimaryMemberId { get; set; }

        /// <summary>Script (path) of the preferred welded part.</summary>
        [DataMember]
        public string PreferredMemberId { get; set; }

        [DataMember]
        public GeneralWeldPlacement Side { get; set; }
    }
}
