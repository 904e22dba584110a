using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.Connection
{
    /// <summary>A beam of a connection.</summary>
    [DataContract]
    [Serializable]
    public class BeamData : OpenElementId
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string OriginalModelId { get; set; }

        [DataMember]
        public bool IsAdded { get; set; }

        [DataMember]
        public ReferenceElement AddedMember { get; set; }

        [DataMember]
        public double AddedMemberLength { get; set; }

        [DataMember]
        public bool IsBearingMember { get; set; }

        [DataMember]
        public bool MirrorY { get; set; }

        [DataMember]
        public bool RefLineInCenterOfGravity { get; set; }

        [DataMember]
        public bool AutoAddCutByWorkplane { get; set; }

        [DataMember]
        public bool IsNegativeObject { get; set; }

        [DataMember]
        public List<CutData> Cuts { get; set; } = new List<CutData>();

        [DataMember]
        public bool IsCompressionBar { get; set; }

        [DataMember]
        public ReferenceElement ConnectedMemberId { get; set; }

        [DataMember]
        public string MemberLabel { get; set; }
    }
}
