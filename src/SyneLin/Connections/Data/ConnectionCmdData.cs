using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data of one connection operation (command).</summary>
    [DataContract]
    public abstract class ConnectionCmdData : IConnectionCmdData
    {
        [DataMember]
        public int OperationId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool Imported { get; set; }

        [DataMember]
        public int Priority { get; set; }

        /// <summary>Whether the operation takes part in building the connection.</summary>
        [DataMember]
        public bool IsActive { get; set; }
    }
}
