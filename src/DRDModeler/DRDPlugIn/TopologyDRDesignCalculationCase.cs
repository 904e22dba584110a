/*
 * Holds one calculation case as flat serializable data: a name, the load input type, the case type
 * and an active flag, each written as an XML attribute.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using SyneLin.DRDesign;

namespace DRDModeler.DRDPlugIn
{
    public class TopologyDRDesignCalculationCase
    {
        [XmlAttribute]
        [DataMember]
        public string Name { get; set; }

        [XmlAttribute]
        [DataMember]
        public LoadInputType LoadInputType { get; set; }

        [XmlAttribute]
        [DataMember]
        public CalcCaseType CalcCaseType { get; set; }

        [XmlAttribute]
        [DataMember]
        public bool IsActive { get; set; }
    }
}
