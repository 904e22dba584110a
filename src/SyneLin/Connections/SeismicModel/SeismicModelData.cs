using System.Runtime.Serialization;

namespace SyneLin.Connections.SeismicModel
{
    /// <summary>Data of the seismic model of a connection, kept with the connection data being edited.</summary>
    [DataContract]
    public class SeismicModelData
    {
    }
}
