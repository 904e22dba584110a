using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
    /// <summary>The initial imperfection (deviation vector) at a point.</summary>
    [DataContract]
    [Serializable]
    public class InitialImperfectionOfPoint : OpenElementId
    {
        [DataMember]
        public ReferenceElement Point { get; set; }

        [DataMember]
        public Vector3D Imperfection { get; set; }
    }
}
