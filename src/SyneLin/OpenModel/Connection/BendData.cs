using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Connection
{
    /// <summary>A bend between two flat plates of a folded plate.</summary>
    [DataContract]
    [Serializable]
    public class BendData
    {
        [DataMember]
        public int StartPlateNumber { get; set; }

        [DataMember]
        public int EndPlateNumber { get; set; }

        [DataMember]
        public double Radius { get; set; }

        [DataMember]
        public Point3D SideBoundary1Start { get; set; }

        [DataMember]
        public Point3D SideBoundary1End { get; set; }

        [DataMember]
        public Point3D SideBoundary2Start { get; set; }

        [DataMember]
        public Point3D SideBoundary2End { get; set; }

        [DataMember]
        public Vector3D PlanNormal { get; set; }
    }
}
