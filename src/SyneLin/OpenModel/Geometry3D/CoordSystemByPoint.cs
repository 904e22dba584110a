using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Geometry3D
{
    /// <summary>A coordinate system given by a point.</summary>
    [DataContract]
    [Serializable]
    public class CoordSystemByPoint : CoordSystem
    {
        [DataMember]
        public Point3D Point { get; set; }

        [DataMember]
        public Plane InPlane { get; set; }
    }
}
