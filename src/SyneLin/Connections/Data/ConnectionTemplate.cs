using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>A connection template (read from its XML by TemplatesTools.XmlToTemplate); holds what the source connection used.</summary>
    [DataContract]
    public class ConnectionTemplate
    {
        [DataMember]
        public SourceConnectionInfo SourceConnectionInfo { get; set; }
    }
}
