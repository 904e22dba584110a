using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>A member of the connection a template was made from.</summary>
    [DataContract]
    public class MemberInTemplate
    {
        [DataMember]
        public string Name { get; set; }
    }
}
