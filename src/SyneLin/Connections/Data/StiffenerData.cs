using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data of a stiffener operation; the data behind <see cref="IStiffenerParam"/>.</summary>
    [DataContract]
    public class StiffenerData : ConnectionCmdData
    {
    }
}
