using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Geometry3D
{
    /// <summary>A point in 3D of the open model.</summary>
    [DataContract]
    [Serializable]
    public class Point3D : OpenElementId
    {
        public Point3D()
        {
        }

        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        [DataMember]
        public double X { get; set; }

        [DataMember]
        public double Y { get; set; }

        [DataMember]
        public double Z { get; set; }

        [DataMember]
        public string Name { get; set; }

        // the coordinates, id and name under the other names callers use
        [XmlIgnore]
        public double CoorX { get => X; set => X = value; }

        [XmlIgnore]
        public double CoorY { get => Y; set => Y = value; }

        [XmlIgnore]
        public double CoorZ { get => Z; set => Z = value; }

        [XmlIgnore]
        public int NodeId { get => Id; set => Id = value; }

        [XmlIgnore]
        public string NodeLabel { get => Name; set => Name = value; }
    }
}
