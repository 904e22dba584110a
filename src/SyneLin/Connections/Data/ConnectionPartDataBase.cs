using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data of an operation that makes one connection part.</summary>
    [DataContract]
    public abstract class ConnectionPartDataBase : ConnectionCmdData, IConnectionPartData
    {
    }
}
