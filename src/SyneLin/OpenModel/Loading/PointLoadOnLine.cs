using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Loading
{
    /// <summary>A point load at a relative position on a curve of the analytical model.</summary>
    [DataContract]
    [Serializable]
    public class PointLoadOnLine : OpenElementId
    {
        [DataMember]
        public ReferenceElement AnalyticalModelId { get; set; }

        [DataMember]
        public double PositionParameter { get; set; }

        [DataMember]
        public LoadDirection Direction { get; set; }

        [DataMember]
        public double Fx { get; set; }

        [DataMember]
        public double Fy { get; set; }

        [DataMember]
        public double Fz { get; set; }

        [DataMember]
        public double Mx { get; set; }

        [DataMember]
        public double My { get; set; }

        [DataMember]
        public double Mz { get; set; }

        [DataMember]
        public double EccentricityY { get; set; }

        [DataMember]
        public double EccentricityZ { get; set; }
    }
}
