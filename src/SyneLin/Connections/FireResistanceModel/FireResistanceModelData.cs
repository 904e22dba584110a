using System.Runtime.Serialization;

namespace SyneLin.Connections.FireResistanceModel
{
    /// <summary>Data of the fire-resistance model of a connection, kept with the connection data being edited.</summary>
    [DataContract]
    public class FireResistanceModelData
    {
    }
}
