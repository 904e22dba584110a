using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data
{
    /// <summary>Information on the analysis model, sent to and returned by the frame data provider.</summary>
    [DataContract]
    public class AnalysisModelInfoData
    {
    }
}
