/*
 * Describes a one-dimensional member as serializable values added to the inherited base: an active
 * flag, a cross-section form code, a name and parameter string, a length, an XZ inclination, a
 * trim mode, master and insert point indices, a position and an orientation. It also holds an
 * optional haunch with its own cross-section name, parameters and alignment. Every added property
 * is a simple value written as an XML attribute.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using SyneLin.DRDesign.Data;
using ConModeler.ConnectionPlugIn;

namespace DRDModeler.DRDPlugIn
{
    [DataContract]
    public class TopologyDRDesignMember1D : TopologyDRDesignBase
    {
        [DataMember]
        [XmlAttribute]
        public bool Active { get; set; }

        [DataMember]
        [XmlAttribute]
        public TopoCssFormcode CssFormCode { get; set; }

        [DataMember]
        [XmlAttribute]
        public string CssName { get; set; }

        [DataMember]
        [XmlAttribute]
        public string CssParams { get; set; }

        /// <summary>
        /// Length is stored as a string rather than a number, so any code that needs it as a value
        /// has to parse it.
        /// </summary>
        [DataMember]
        [XmlAttribute]
        public string Length { get; set; }

        [DataMember]
        [XmlAttribute]
        public double InclinationXZ { get; set; }

        [DataMember]
        [XmlAttribute]
        public TrimMemberType TrimMember { get; set; }

        [DataMember]
        [XmlAttribute]
        public int MasterPoint { get; set; }

        [DataMember]
        [XmlAttribute]
        public int InsertPoint { get; set; }

        /// <summary>
        /// The haunch fields below are kept whatever this flag says, and the class neither clears
        /// nor checks them.
        /// </summary>
        [DataMember]
        [XmlAttribute]
        public bool Haunch { get; set; }

        [DataMember]
        [XmlAttribute]
        public string CssNameHaunch { get; set; }

        [DataMember]
        [XmlAttribute]
        public string CssParamsHaunch { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionX { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionZ { get; set; }

        [DataMember]
        [XmlAttribute]
        public HaunchAlignment HaunchAlignment { get; set; }

        [DataMember]
        [XmlAttribute]
        public SyneLin.DRDesign.OrientationType Orientation { get; set; }
    }
}
