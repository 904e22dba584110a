/*
 * Describes a fixing device as serializable values added to the inherited base: a support flag,
 * two per-axis support flags, a rotation value, a radius, the index of the master point it refers
 * to, and its X/Z position. Every added property is a simple value written as an XML attribute.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace DRDModeler.DRDPlugIn
{
    [DataContract]
    public class TopologyDRDesignFixingDevice : TopologyDRDesignBase
    {
        [DataMember]
        [XmlAttribute]
        public bool IsSupport { get; set; }

        [DataMember]
        [XmlAttribute]
        public bool SupportX { get; set; }

        [DataMember]
        [XmlAttribute]
        public bool SupportZ { get; set; }

        [DataMember]
        [XmlAttribute]
        public double SupportRotation { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Radius { get; set; }

        /// <summary>
        /// The master point is an integer index, so an unset value reads as 0 rather than as
        /// missing.
        /// </summary>
        [DataMember]
        [XmlAttribute]
        public int MasterPoint { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionX { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionZ { get; set; }
    }
}
