using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data common to the end-plate operations.</summary>
    [DataContract]
    public abstract class EndPlateDataBase : PlateDataBase
    {
        /// <summary>How the plate outline is found; the four offsets extend it.</summary>
        [DataMember]
        public PlateSizeMethodTypes PlateSizeMethod { get; set; }

        [DataMember]
        public double OffsetTop { get; set; }

        [DataMember]
        public double OffsetBottom { get; set; }

        [DataMember]
        public double OffsetLeft { get; set; }

        [DataMember]
        public double OffsetRight { get; set; }

        [DataMember]
        public double SupportWidth { get; set; }

        [DataMember]
        public double SupportDepth { get; set; }

        [DataMember]
        public double Shift { get; set; }

        [DataMember]
        public double Shift2 { get; set; }

        /// <summary>Gap between the end plate and the supporting member.</summary>
        [DataMember]
        public double Gap { get; set; }
    }
}
