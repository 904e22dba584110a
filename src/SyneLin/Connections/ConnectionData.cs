using System.Runtime.Serialization;
using SyneLin.Connections.Data;

namespace SyneLin.Connections
{
    /// <summary>
    /// Data of the connection being edited: the data of its operations and of its members (beams),
    /// from which the connection model is built.
    /// </summary>
    [DataContract]
    public class ConnectionData
    {
        /// <summary>Data of the operations, in the order they were added.</summary>
        [DataMember]
        public ConnectionCmdDataCollection Properties { get; set; } = new ConnectionCmdDataCollection();

        /// <summary>Data of the members of the connection.</summary>
        [DataMember]
        public ConnectionCmdDataCollection BeamProperties { get; set; } = new ConnectionCmdDataCollection();
    }
}
