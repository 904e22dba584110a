using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data of a opening in a plate operation; the data behind <see cref="IPlateOpeningParam"/>.</summary>
    [DataContract]
    public class PlateOpeningData : ConnectionCmdData
    {
    }
}
