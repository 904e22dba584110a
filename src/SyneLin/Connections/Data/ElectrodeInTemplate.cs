using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>A weld electrode a connection template uses.</summary>
    [DataContract]
    public class ElectrodeInTemplate
    {
        [DataMember]
        public string Name { get; set; }
    }
}
