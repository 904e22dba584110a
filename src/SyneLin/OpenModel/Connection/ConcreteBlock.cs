using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.Connection
{
    /// <summary>The concrete block an anchor grid stands in.</summary>
    [DataContract]
    [Serializable]
    public class ConcreteBlock
    {
        /// <summary>Name of the concrete material.</summary>
        [DataMember]
        public string Material { get; set; }

        [DataMember]
        public double Lenght { get; set; }

        [DataMember]
        public double Width { get; set; }

        [DataMember]
        public double Height { get; set; }
    }
}
