using System.Collections.Generic;

namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Classified typology of a connection: its bearing member and the members connected to it.</summary>
    public class ConTypology
    {
        public ConTypology()
        {
            BearingMember = new ConnectedMemberData();
            ConnectedMembers = new List<ConnectedMemberData>();
        }

        public ConnectedMemberData BearingMember { get; set; }

        public List<ConnectedMemberData> ConnectedMembers { get; set; }

        public string Description { get; set; }

        public string TypologyCode { get; set; }
    }
}
