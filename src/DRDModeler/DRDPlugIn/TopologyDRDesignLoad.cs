/*
 * Holds load input records split into point, line and surface loads that share a base carrying a
 * calculation-case key and a name. Each load refers to geometry through string or integer keys,
 * such as a device path, a component, an edge index or an opening, rather than through object
 * references. Line loads also nest two relative point records. Those two properties are the only
 * ones here without XmlAttribute, because they are complex objects.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using SyneLin.DRDesign;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// CalcCase is plain text, so the link to a calculation case works only by matching string
    /// values. XmlSerializer leaves a null string attribute out of the XML.
    /// </summary>
    public class TopologyDRDesignLoadBase
    {
        [XmlAttribute]
        [DataMember]
        public string CalcCase { get; set; }

        [XmlAttribute]
        [DataMember]
        public string Name { get; set; }
    }

    public class TopologyDRDesignPointLoad : TopologyDRDesignLoadBase
    {
        [XmlAttribute]
        [DataMember]
        public double Value { get; set; }

        [XmlAttribute]
        [DataMember]
        public DirectionType DirectionType { get; set; }

        [XmlAttribute]
        [DataMember]
        public double Inclination { get; set; }

        [XmlAttribute]
        [DataMember]
        public string MasterDevicePath { get; set; }

        [XmlAttribute]
        [DataMember]
        public double Eccentricity { get; set; }
    }

    /// <summary>
    /// Holds a begin and end value plus two sets of placement data: edge-based fields (component,
    /// edge index, position, length) and two relative end points. Nothing in this class enforces
    /// which set is filled.
    /// </summary>
    public class TopologyDRDesignLineLoad : TopologyDRDesignLoadBase
    {
        [XmlAttribute]
        [DataMember]
        public double ValueBeg { get; set; }

        [XmlAttribute]
        [DataMember]
        public double ValueEnd { get; set; }

        [XmlAttribute]
        [DataMember]
        public DirectionType DirectionType { get; set; }

        [XmlAttribute]
        [DataMember]
        public double Inclination { get; set; }

        [XmlAttribute]
        [DataMember]
        public TypeLinePosition TypePosition { get; set; }

        [XmlAttribute]
        [DataMember]
        public string MasterComponent { get; set; }

        [XmlAttribute]
        [DataMember]
        public int MasterEdge { get; set; }

        [XmlAttribute]
        [DataMember]
        public TypeEdgePosition TypeEdgePosition { get; set; }

        /// <summary>
        /// This property is qualified with its namespace, so it always binds to the
        /// SyneLin.DRDesign enum.
        /// </summary>
        [XmlAttribute]
        [DataMember]
        public SyneLin.DRDesign.EdgeOrientationType EdgePositionType { get; set; }

        [XmlAttribute]
        [DataMember]
        public double Position { get; set; }

        [XmlAttribute]
        [DataMember]
        public double Length { get; set; }

        /// <summary>
        /// XmlSerializer can write only simple values as attributes, so this object becomes a
        /// nested element, and a null value is omitted.
        /// </summary>
        [DataMember]
        public TopologyRelativeInputPointData BeginPoint { get; set; }

        [DataMember]
        public TopologyRelativeInputPointData EndPoint { get; set; }
    }

    /// <summary>
    /// Locates a point relative to a master component, and optionally an opening and a vertex
    /// index, with X/Y/Z offsets. VertexInx is an int, so an unset value reads as 0.
    /// </summary>
    [DataContract]
    public class TopologyRelativeInputPointData
    {
        [XmlAttribute]
        [DataMember]
        public string MasterComponent { get; set; }

        [DataMember]
        [XmlAttribute]
        public string MasterOpening { get; set; }

        [DataMember]
        [XmlAttribute]
        public int VertexInx { get; set; }

        [XmlAttribute]
        [DataMember]
        public double DistanceX { get; set; }

        [DataMember]
        [XmlAttribute]
        public double DistanceY { get; set; }

        [DataMember]
        [XmlAttribute]
        public double DistanceZ { get; set;  }
    }

    /// <summary>
    /// A surface load has a single Value, so unlike the line load it carries no begin/end
    /// variation.
    /// </summary>
    public class TopologyDRDesignSurfaceLoad : TopologyDRDesignLoadBase
    {
        [XmlAttribute]
        [DataMember]
        public double Value { get; set; }

        [XmlAttribute]
        [DataMember]
        public DirectionType DirectionType { get; set; }

        [XmlAttribute]
        [DataMember]
        public double Inclination { get; set; }

        [XmlAttribute]
        [DataMember]
        public string MasterComponent { get; set; }
    }
}
