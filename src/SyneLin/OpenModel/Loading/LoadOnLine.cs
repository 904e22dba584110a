using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Loading
{
    /// <summary>A force or moment load along a line or a member, between two relative positions.</summary>
    [DataContract]
    [Serializable]
    public class LoadOnLine : OpenElementId
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public ReferenceElement ObjectReference { get; set; }

        [DataMember]
        public string ObjectReferenceType { get; set; }

        [DataMember]
        public string PropertyReference { get; set; }

        [DataMember]
        public double StartPos { get; set; }

        [DataMember]
        public double EndPos { get; set; }

        [DataMember]
        public double Excentricity { get; set; }

        [DataMember]
        public bool ConnectedMembersLoad { get; set; }

        [DataMember]
        public LoadType LoadType { get; set; }

        [DataMember]
        public LoadDirection Direction { get; set; }

        [DataMember]
        public LoadProjection Projection { get; set; }

        [DataMember]
        public Vector3D F1 { get; set; }

        [DataMember]
        public Vector3D F2 { get; set; }
    }
}
