using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>A concrete material a connection template uses.</summary>
    [DataContract]
    public class ConcreteMaterialInTemplate
    {
        [DataMember]
        public string Name { get; set; }
    }
}
