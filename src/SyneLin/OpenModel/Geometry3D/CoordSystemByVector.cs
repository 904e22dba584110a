using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Geometry3D
{
    /// <summary>A coordinate system given by its three axes.</summary>
    [DataContract]
    [Serializable]
    public class CoordSystemByVector : CoordSystem
    {
        [DataMember]
        public Vector3D VecX { get; set; }

        [DataMember]
        public Vector3D VecY { get; set; }

        [DataMember]
        public Vector3D VecZ { get; set; }

        // the axes under the names of the export that reads them as x, y and z in this order
        [System.Xml.Serialization.XmlIgnore]
        public Vector3D XY { get => VecX; set => VecX = value; }

        [System.Xml.Serialization.XmlIgnore]
        public Vector3D YZ { get => VecY; set => VecY = value; }

        [System.Xml.Serialization.XmlIgnore]
        public Vector3D XZ { get => VecZ; set => VecZ = value; }
    }
}
