/*
 * Defines the reinforcement records as an inheritance tree under one base that adds a diameter, a
 * bar count per layer, an active flag and a fixing-device flag. Net and around-opening
 * reinforcement derive from that base directly, and so do stirrup groups. Single bars share an
 * abstract layer with begin/end end types and then split into bars along several edges, between
 * two points, as a polyline, or inclined. The group variants add layer count, distance and a
 * distance-vector type on top of a single-bar class. The alias below pins TypeBarDistanceVector to
 * the SyneLin.DRDesign type, so it is never taken from SyneLin.DRDesign.Data.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using TypeBarDistanceVector = SyneLin.DRDesign.TypeBarDistanceVector;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Every reinforcement class in this file inherits these four values, so a change here alters
    /// every reinforcement record and its XML attributes.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignReinforcementBase : TopologyDRDesignBase
    {
        [DataMember]
        [XmlAttribute]
        public double Diameter { get; set; }

        [DataMember]
        [XmlAttribute]
        public int NumberInLayer { get; set; }

        [DataMember]
        [XmlAttribute]
        public bool IsActive { get; set; }

        [DataMember]
        [XmlAttribute]
        public bool RelatedToFixingDevice { get; set; }
    }

    /// <summary>
    /// Vzbecná měkká i přednapjatá výztuž v interaktivním modu
    /// </summary>
    [DataContract]
    public class TopologyDRDesignNetReinforcement : TopologyDRDesignReinforcementBase
    {
        [DataMember]
        [XmlAttribute]
        public double Distance { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Inclination { get; set; }
    }

    /// <summary>
    /// Names its opening by string. It also stores a second, diagonal bar set whose diameter,
    /// spacing, count, length and end type are kept apart from the main bars.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignReinforcementAroundOpening : TopologyDRDesignReinforcementBase
    {
        [DataMember]
        [XmlAttribute]
        public int Number { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Distance { get; set; }

        [DataMember]
        [XmlAttribute]
        public double AnchorLength { get; set; }

        [DataMember]
        [XmlAttribute]
        public string EndsType { get; set; }

        [DataMember]
        [XmlAttribute]
        public string MasterOpening { get; set; }

        /// <summary>
        /// The Diagonal values below are stored even when this flag is false, and this class does
        /// not reset them.
        /// </summary>
        [DataMember]
        [XmlAttribute]
        public bool AddDiagonalReinforcement { get; set; }

        [DataMember]
        [XmlAttribute]
        public double DiagonalDiameter { get; set; }

        [DataMember]
        [XmlAttribute]
        public double DiagonalDistance { get; set; }

        [DataMember]
        [XmlAttribute]
        public int DiagonalNumber { get; set; }

        [DataMember]
        [XmlAttribute]
        public double DiagonalLength { get; set; }

        [DataMember]
        [XmlAttribute]
        public string DiagonalEndsType { get; set; }
    }

    /// <summary>
    /// This class is abstract, so only its derived bar classes are ever created. It gives each of
    /// them the begin and end end types as free strings.
    /// </summary>
    [DataContract]
    public abstract class TopologyDRDesignReinforcementSingleBar : TopologyDRDesignReinforcementBase
    {
        [DataMember]
        [XmlAttribute]
        public string EndsTypeBeg { get; set; }

        [DataMember]
        [XmlAttribute]
        public string EndsTypeEnd { get; set; }
    }

    /// <summary>
    /// Adds layer count, layer distance and the distance-vector type to the inherited on-edge bar
    /// data. NamberOfLayers has no explicit attribute name, so XmlSerializer uses the property name
    /// as it is spelled. Renaming it would change the XML it reads and writes.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignReinforcementGroupOfBarsOnEdge : TopologyDRDesignReinforcementSingleBarOnEdge
    {
        [DataMember]
        [XmlAttribute]
        public int NamberOfLayers { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Distance { get; set; }

        [DataMember]
        [XmlAttribute]
        public TypeBarDistanceVector TypeBarDistance { get; set; }
    }

    /// <summary>
    /// Lists several edges in one string. FromFirst and FromLast are flags, each paired with a
    /// position value measured from the first or last edge.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignReinforcementSingleBarOnMoreEdges : TopologyDRDesignReinforcementSingleBar
    {
        [DataMember]
        [XmlAttribute]
        public string MasterEdges { get; set; }

        [DataMember]
        [XmlAttribute]
        public bool FromFirst { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionFromFirst { get; set; }

        [DataMember]
        [XmlAttribute]
        public bool FromLast { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionFromLast { get; set; }

        /// <summary>
        /// This type sits beside Covers. A user-set value such as 30|30|25|40 splits into left 30,
        /// right 30, top 25 and bottom 40.
        /// </summary>
        [DataMember]
        [XmlAttribute]
        public ConcreteCoverType ConcreteCoverType { get; set; }

        /// <summary>
        /// Vlastní nastavená betonová krytí (pouze v případě, že je nastaveno uživatelsky)
        /// formát jako v drdesign: x|x|x|x (3 lomítka)
        /// x je krytí v pořadí left|right|top|bottom (krytí u okraje nelze nastavit)
        /// </summary>
        [DataMember]
        [XmlAttribute]
        public string Covers { get; set; }

        /// <summary>
        /// MandrelDiameter is declared again on the inclined bar, because the two classes lie in
        /// separate branches under the abstract single bar.
        /// </summary>
        [DataMember]
        [XmlAttribute]
        public double MandrelDiameter { get; set; }
    }

    /// <summary>
    /// Each end names a master component and a vertex index and adds X/Z offsets, with the Beg and
    /// End fields kept in parallel.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignReinforcementSingleBarByTwoPoints : TopologyDRDesignReinforcementSingleBar
    {
        [DataMember]
        [XmlAttribute]
        public string MasterComponentBeg { get; set; }

        [DataMember]
        [XmlAttribute]
        public int MasterVertexBeg { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionXBeg { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionZBeg { get; set; }

        [DataMember]
        [XmlAttribute]
        public string MasterComponentEnd { get; set; }

        [DataMember]
        [XmlAttribute]
        public int MasterVertexEnd { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionXEnd { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionZEnd { get; set; }
    }

    /// <summary>
    /// Stores one master vertex with an X/Y/Z position. It is the only bar class with a Y
    /// coordinate, beside the Is3D flag.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignReinforcementSingleBarPolyline : TopologyDRDesignReinforcementSingleBar
    {
        [DataMember]
        [XmlAttribute]
        public bool Is3D { get; set; }

        [DataMember]
        [XmlAttribute]
        public int MasterVertex { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionX { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionY { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionZ { get; set; }
    }

    /// <summary>
    /// Inherits both end definitions and repeats the three group fields of the on-edge group. They
    /// are declared twice because the two groups derive from different bar classes.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignReinforcementGroupOfBarsByTwoPoints : TopologyDRDesignReinforcementSingleBarByTwoPoints
    {
        [DataMember]
        [XmlAttribute]
        public int NamberOfLayers { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Distance { get; set; }

        [DataMember]
        [XmlAttribute]
        public TypeBarDistanceVector TypeBarDistance { get; set; }
    }

    /// <summary>
    /// Holds an angle, a mandrel diameter and optional extra bars on top and bottom, each with its
    /// own length. The two multi-line properties are ordinary auto-properties like the others.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignReinforcementInclinatedBar : TopologyDRDesignReinforcementSingleBar
    {
        [DataMember]
        [XmlAttribute]
        public InclinedReinfBarType InclinedReinfBarType
        {
            get;
            set;
        }

        [DataMember]
        [XmlAttribute]
        public int MasterPoint
        {
            get;
            set;
        }

        [DataMember]
        [XmlAttribute]
        public bool AddBarOnTop { get; set; }

        [DataMember]
        [XmlAttribute]
        public bool AddBarOnBottom { get; set; }

        [DataMember]
        [XmlAttribute]
        public double LengthTop { get; set; }

        [DataMember]
        [XmlAttribute]
        public double LengthBottom { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Angle { get; set; }

        [DataMember]
        [XmlAttribute]
        public double MandrelDiameter { get; set; }
    }

    /// <summary>
    /// Holds a cut type, an edge orientation, positions as one string and separate end types for
    /// open and closed shapes. It derives from the base, not from the single-bar branch, so it has
    /// no EndsTypeBeg or EndsTypeEnd.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignGroupOfStirrups : TopologyDRDesignReinforcementBase
    {
        [DataMember]
        [XmlAttribute]
        public StirrupCutType CutType { get; set; }

        [DataMember]
        [XmlAttribute]
        public EdgeOrientationType EdgePositionType { get; set; }

        /// <summary>
        /// All positions share one string attribute, and this class does not check its internal
        /// format.
        /// </summary>
        [DataMember]
        [XmlAttribute]
        public string Positions { get; set; }

        [DataMember]
        [XmlAttribute]
        public StirrupEndType OpenShapeEndsType { get; set; }

        [DataMember]
        [XmlAttribute]
        public StirrupEndType ClosedShapeEndsType { get; set; }
    }
}
