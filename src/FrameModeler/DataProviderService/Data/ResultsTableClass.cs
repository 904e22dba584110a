using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data
{
    /// <summary>Result or reinforcement table returned by the frame data provider.</summary>
    [DataContract]
    public class ResultsTableClass
    {
    }
}
