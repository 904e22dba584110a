using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>A plate material a connection template uses.</summary>
    [DataContract]
    public class PlateMaterialInTemplate
    {
        [DataMember]
        public string Name { get; set; }
    }
}
