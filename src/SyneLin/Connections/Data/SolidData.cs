using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data of a solid (added member cut-out) operation; the data behind <see cref="ISolidParam"/>.</summary>
    [DataContract]
    public class SolidData : ConnectionCmdData
    {
        [DataMember]
        public double AddedMemberLen1 { get; set; }

        [DataMember]
        public double AddedMemberLen2 { get; set; }
    }
}
