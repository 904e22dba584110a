using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>A bolt assembly a connection template uses.</summary>
    [DataContract]
    public class BoltAssemblyInTemplate
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public double BoltDiameter { get; set; }
    }
}
