using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.Connection
{
    /// <summary>A cut by a plane: a point on the plane and its normal.</summary>
    [DataContract]
    [Serializable]
    public class CutData
    {
        [DataMember]
        public Point3D PlanePoint { get; set; }

        [DataMember]
        public Vector3D NormalVector { get; set; }

        [DataMember]
        public CutOrientation Direction { get; set; }

        [DataMember]
        public double Offset { get; set; }
    }
}
