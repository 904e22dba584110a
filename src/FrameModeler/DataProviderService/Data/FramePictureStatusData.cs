using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data
{
    /// <summary>State of the frame picture a request or event refers to (result tables, reinforcement).</summary>
    [DataContract]
    public class FramePictureStatusData
    {
    }
}
