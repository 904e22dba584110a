/*
 * Holds one haunch record as a data contract, serializing each property through its DataMember
 * attribute.
 */
using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data
{
    /// <summary>
    /// DataContract makes serialization opt-in, so a property added without DataMember is left out
    /// of the serialized data.
    /// </summary>
    [DataContract]
    public class HaunchData
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int IdBeam { get; set; }

        [DataMember]
        public int CssBegin { get; set; }

        [DataMember]
        public int CssEnd { get; set; }

        [DataMember]
        public TypeHaunch TypeHaunch { get; set; }

        /// <summary>
        /// Neither position is range-checked or ordered here; any double, including a begin value
        /// above the end value, is stored as given.
        /// </summary>
        [DataMember]
        public double PositionBegin { get; set; }

        [DataMember]
        public double PositionEnd { get; set; }

        [DataMember]
        public bool ExArbitrary { get; set; }

        [DataMember]
        public double EccBeginY { get; set; }

        [DataMember]
        public double EccBeginZ { get; set; }

        [DataMember]
        public double EccEndY { get; set; }

        [DataMember]
        public double EccEndZ { get; set; }
    }
}
