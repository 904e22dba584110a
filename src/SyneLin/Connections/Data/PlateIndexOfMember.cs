using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>A plate of a member's cross-section, by its index (-1: none).</summary>
    [DataContract]
    public class PlateIndexOfMember
    {
        [DataMember]
        public int Index { get; set; } = -1;
    }
}
