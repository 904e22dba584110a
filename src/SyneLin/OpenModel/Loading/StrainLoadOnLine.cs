using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Loading
{
    /// <summary>A strain load between two relative positions on a curve of the analytical model.</summary>
    [DataContract]
    [Serializable]
    public class StrainLoadOnLine : OpenElementId
    {
        [DataMember]
        public ReferenceElement AnalyticalModelId { get; set; }

        [DataMember]
        public double Position { get; set; }

        [DataMember]
        public double Position2 { get; set; }

        [DataMember]
        public StrainImpulse StrainImpulseStart { get; set; }

        [DataMember]
        public StrainImpulse StrainImpulseEnd { get; set; }
    }
}
