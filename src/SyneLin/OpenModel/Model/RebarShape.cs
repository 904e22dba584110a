using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
    /// <summary>The shape of a reinforcement bar: its polyline and hooks.</summary>
    [DataContract]
    [Serializable]
    public class RebarShape : OpenElementId
    {
        [DataMember]
        public RebarPolyLine3D Geometry { get; set; }

        [DataMember]
        public RebarHookBend StartHook { get; set; }

        [DataMember]
        public RebarHookBend EndHook { get; set; }
    }
}
