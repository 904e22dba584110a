using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.Connection
{
    /// <summary>A grid of anchors in a concrete block.</summary>
    [DataContract]
    [Serializable]
    public class AnchorGrid : BoltGrid
    {
        [DataMember]
        public ConcreteBlock ConcreteBlock { get; set; }

        [DataMember]
        public AnchorType AnchorType { get; set; }

        [DataMember]
        public double WasherSize { get; set; }
    }
}
