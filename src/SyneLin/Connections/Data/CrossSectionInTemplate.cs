using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>A cross-section a connection template uses.</summary>
    [DataContract]
    public class CrossSectionInTemplate
    {
        [DataMember]
        public string Name { get; set; }
    }
}
