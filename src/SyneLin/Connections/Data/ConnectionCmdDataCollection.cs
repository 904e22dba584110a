using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>Command data of a connection by operation id.</summary>
    [DataContract]
    public class ConnectionCmdDataCollection
    {
        [DataMember]
        public Dictionary<int, ConnectionCmdData> Items { get; set; } = new Dictionary<int, ConnectionCmdData>();
    }
}
