using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>A timber material a connection template uses.</summary>
    [DataContract]
    public class TimberMaterialInTemplate
    {
        [DataMember]
        public string Name { get; set; }
    }
}
