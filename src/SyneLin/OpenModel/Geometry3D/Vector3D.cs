using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Geometry3D
{
    /// <summary>A vector in 3D.</summary>
    [DataContract]
    [Serializable]
    public class Vector3D
    {
        public Vector3D()
        {
        }

        public Vector3D(double x, double y, double z)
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
    }
}
