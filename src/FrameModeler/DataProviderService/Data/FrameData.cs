using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data
{
    /// <summary>Frame model data exchanged with the frame data provider.</summary>
    [DataContract]
    public class FrameData
    {
    }
}
