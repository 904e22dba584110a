/*
 * Describes one load combination as plain serializable data: a design code, a name, a ULS flag and
 * two free-text strings for a predefined check combination and the combination rules. Each is
 * written as an XML attribute.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using SyneLin.WsLibCssService;

// ReSharper disable once CheckNamespace

namespace DRDModeler.DRDPlugIn
{
    public class TopologyDRDesignCombination
    {
        [XmlAttribute]
        [DataMember]
        public CodeType DesignCode { get; set; }

        [XmlAttribute]
        [DataMember]
        public string Name { get; set; }

        [XmlAttribute]
        [DataMember]
        public bool IsULS { get; set; }

        [XmlAttribute]
        [DataMember]
        public string PredefinedCheckCombination { get; set; }

        /// <summary>
        /// The rules are kept as an unparsed string, and nothing in this class checks their format.
        /// </summary>
        [XmlAttribute]
        [DataMember]
        public string CombinationRules { get; set; }
    }
}
