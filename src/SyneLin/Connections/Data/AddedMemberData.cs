using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data of an added member operation; the data behind <see cref="IAddedMemberParam"/>.</summary>
    [DataContract]
    public class AddedMemberData : ConnectionCmdData, ILcsMemberData
    {
        public AddedMemberData()
        {
            Weld = new WeldData();
        }

        [DataMember]
        public string OriginalModelId { get; set; }

        [DataMember]
        public string CrossSectionType { get; set; }

        [DataMember]
        public double AngleAlpha { get; set; }

        [DataMember]
        public double AngleBeta { get; set; }

        [DataMember]
        public double InsertPtX { get; set; }

        [DataMember]
        public double InsertPtY { get; set; }

        [DataMember]
        public double InsertPtZ { get; set; }

        [DataMember]
        public double EccentricityBeginX { get; set; }

        [DataMember]
        public double EccentricityBeginY { get; set; }

        [DataMember]
        public double EccentricityBeginZ { get; set; }

        [DataMember]
        public double Length { get; set; }

        [DataMember]
        public double RotationRx { get; set; }

        [DataMember]
        public bool MirrorZ { get; set; }

        [DataMember]
        public bool MirrorY { get; set; }

        [DataMember]
        public MemberRelatedTo LocRelatedTo { get; set; }

        [DataMember]
        public int AddedMemberPlateIndex { get; set; }

        [DataMember]
        public double AddedMemberLen1 { get; set; }

        [DataMember]
        public double AddedMemberLen2 { get; set; }

        [DataMember]
        public PositionCode LocLocation { get; set; }

        [DataMember]
        public int PlateEdgeInx { get; set; }

        [DataMember]
        public double LocXposition { get; set; }

        [DataMember]
        public double LocYposition { get; set; }

        [DataMember]
        public double LocPitch { get; set; }

        [DataMember]
        public double LocRotation { get; set; }

        [DataMember]
        public AddedMemberType AddedMemberType { get; set; }

        [DataMember]
        public WeldData Weld { get; set; }

        [DataMember]
        public DefineBy DefineBy { get; set; }

        [DataMember]
        public PlacementDefinitionType PlacementDefinition { get; set; }

        [DataMember]
        public double DirVectX { get; set; }

        [DataMember]
        public double DirVectY { get; set; }

        [DataMember]
        public double DirVectZ { get; set; }

        [DataMember]
        public double InsertPointOnRefLine { get; set; }

        [DataMember]
        public double LCSYVectX { get; set; }

        [DataMember]
        public double LCSYVectY { get; set; }

        [DataMember]
        public double LCSYVectZ { get; set; }

        [DataMember]
        public double LCSZVectX { get; set; }

        [DataMember]
        public double LCSZVectY { get; set; }

        [DataMember]
        public double LCSZVectZ { get; set; }
    }
}
