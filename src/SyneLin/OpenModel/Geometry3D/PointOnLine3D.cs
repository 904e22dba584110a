using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Geometry3D
{
    /// <summary>A point at a position on a curve of the analytical model.</summary>
    [DataContract]
    [Serializable]
    public class PointOnLine3D : OpenElementId
    {
        [DataMember]
        public ReferenceElement AnalyticalModelId { get; set; }

        [DataMember]
        public double PositionParameter { get; set; }

        [DataMember]
        public bool PositionIsNormalized { get; set; }

        [DataMember]
        public bool PositionIsLocal { get; set; }
    }
}
