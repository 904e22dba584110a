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
    }
}
