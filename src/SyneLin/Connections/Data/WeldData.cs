using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored weld of a connection operation; the data behind <see cref="IWeldDataParam"/>.</summary>
    [DataContract]
    public class WeldData
    {
        [DataMember]
        public WeldTypeCode WeldType { get; set; }

        [DataMember]
        public string WeldMaterialName { get; set; }

        [DataMember]
        public double Size { get; set; }

        [DataMember]
        public double BeginOffset { get; set; }

        [DataMember]
        public double EndOffset { get; set; }

        [DataMember]
        public double IntermittentLength { get; set; }

        [DataMember]
        public double IntermittentGap { get; set; }
    }
}
