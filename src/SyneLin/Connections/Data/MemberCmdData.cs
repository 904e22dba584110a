/*
 * Defines design-member variants of existing connection command data types. Each class derives
 * from one of those types and implements IMemberCmdData through a serialized integer
 * DesignMemberId. None of the constructors adds any code, so each instance starts with its base
 * type's defaults and an id of zero. The classes share no state: each instance stores its own id,
 * and serialization reads it through the DataMember attribute on the property.
 */
namespace SyneLin.Connections.Data
{
    using System.Runtime.Serialization;
    using SyneLin.Connections.Data.Annotations;
    using SyneLin.Connections.Model;

    /// <summary>
    /// These member variants add a DesignMemberId to the base command data, tying each part to a
    /// design member; the id defaults to 0.
    /// </summary>
    [DataContract]
    public class MemberAddedMemberData : AddedMemberData, IMemberCmdData
    {
        public MemberAddedMemberData()
        {
        }

        /// <summary>
        /// The property passes values straight to and from the private field without any range
        /// check, so a negative or zero id is kept exactly as given.
        /// </summary>
        [DataMember]
        public int DesignMemberId { get => designMemberId; set => designMemberId = value; }

        /// <summary>
        /// The backing field has no DataMember attribute, so only the property is serialized and
        /// the id is not written twice.
        /// </summary>
        private int designMemberId;
    }

    [DataContract]
    public class MemberCutBeamData : CutBeamData, IMemberCmdData
    {
        public MemberCutBeamData()
        {
        }

        [DataMember]
        public int DesignMemberId { get => designMemberId; set => designMemberId = value; }

        private int designMemberId;
    }

    [DataContract]
    public class MemberCutPlateData : CutPlateData, IMemberCmdData
    {
        public MemberCutPlateData()
        {
        }

        [DataMember]
        public int DesignMemberId { get => designMemberId; set => designMemberId = value; }

        private int designMemberId;

    }

    [DataContract]
    public partial class MemberGeneralWeldData : GeneralWeldData, IMemberCmdData
    {
        /// <summary>
        /// The base GeneralWeldData constructor runs first, so the edge-to-surface placement, the
        /// empty edge index list and the weld record are already set here.
        /// </summary>
        public MemberGeneralWeldData()
        {

        }

        [DataMember]
        public int DesignMemberId { get => designMemberId; set => designMemberId = value; }

        private int designMemberId;
    }

    /// <summary>
    /// Unlike the others, this variant uses an auto-property; the serialized member name is the
    /// same either way.
    /// </summary>
    [DataContract]
    public class MemberLatTorRestraintData : LateralTorsionalRestraintData, IMemberCmdData
    {
        public MemberLatTorRestraintData()
        {
        }

        [DataMember]
        public int DesignMemberId { get; set; }
    }

    [DataContract]
    public class MemberLongitudinalStiffenerData : GeneralPlateData, IMemberCmdData
    {
        /// <summary>
        /// Through the base GeneralPlateData constructor, Shape starts as Rectangular and a
        /// WeldData record is created before this empty body runs.
        /// </summary>
        public MemberLongitudinalStiffenerData()
        {
        }

        /// <summary>
        /// BeginOffsetX, EndOffsetX and OffsetY are extra data members on top of the general plate
        /// data.
        /// </summary>
        [DataMember]
        public double BeginOffsetX { get; set; }

        [DataMember]
        public int DesignMemberId { get => designMemberId; set => designMemberId = value; }

        /// <summary>
        /// This field sits between data members but has no attribute, so the property above is what
        /// gets serialized.
        /// </summary>
        private int designMemberId;
        [DataMember]
        public double EndOffsetX { get; set; }

        [DataMember]
        public double OffsetY { get; set; }
    }

    [DataContract]
    public class MemberOpeningData : PlateOpeningData, IMemberCmdData
    {
        public MemberOpeningData()
        {
        }

        [DataMember]
        public int DesignMemberId { get => designMemberId; set => designMemberId = value; }

        private int designMemberId;
    }

    [DataContract]
    public class MemberTransversalStiffenerData : StiffenerData, IMemberCmdData
    {
        public MemberTransversalStiffenerData()
        {
        }

        [DataMember]
        public int DesignMemberId { get => designMemberId; set => designMemberId = value; }

        private int designMemberId;
    }
}
