using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data of a cut of a plate operation; the data behind <see cref="ICutPlateParam"/>.</summary>
    [DataContract]
    public class CutPlateData : ConnectionCmdData
    {
    }
}
