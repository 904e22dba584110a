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

        // the plane point and normal under the other names callers use
        [System.Xml.Serialization.XmlIgnore]
        public Point3D Position { get => PlanePoint; set => PlanePoint = value; }

        [System.Xml.Serialization.XmlIgnore]
        public Point3D Point { get => PlanePoint; set => PlanePoint = value; }

        [System.Xml.Serialization.XmlIgnore]
        public Point3D CutPoint { get => PlanePoint; set => PlanePoint = value; }

        [System.Xml.Serialization.XmlIgnore]
        public Vector3D Normal { get => NormalVector; set => NormalVector = value; }

        [System.Xml.Serialization.XmlIgnore]
        public Vector3D CutDirection { get => NormalVector; set => NormalVector = value; }
    }
}
