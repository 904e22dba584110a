using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data
{
    /// <summary>Information on the structural model returned by the frame data provider.</summary>
    [DataContract]
    public class StructuralModelInfoData
    {
    }
}
