using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data
{
    /// <summary>Request for element ids reserved by the frame data provider.</summary>
    [DataContract]
    public class ReservedIdData
    {
    }
}
