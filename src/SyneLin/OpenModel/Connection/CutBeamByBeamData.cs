using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.Connection
{
    /// <summary>A cut of one object by another.</summary>
    [DataContract]
    [Serializable]
    public class CutBeamByBeamData : OpenElementId
    {
        [DataMember]
        public ReferenceElement ModifiedObject { get; set; }

        [DataMember]
        public ReferenceElement CuttingObject { get; set; }

        [DataMember]
        public bool IsWeld { get; set; }

        [DataMember]
        public CutMethod CutMethod { get; set; }

        [DataMember]
        public CutOrientation Orientation { get; set; }

        [DataMember]
        public DistanceComparison PlaneOnCuttingObject { get; set; }

        [DataMember]
        public double Offset { get; set; }

        [DataMember]
        public WeldType WeldType { get; set; }

        [DataMember]
        public double WeldThickness { get; set; }
    }
}
