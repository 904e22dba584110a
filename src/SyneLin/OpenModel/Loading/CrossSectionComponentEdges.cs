using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Loading
{
    /// <summary>An edge of a cross-section component that a temperature load acts on.</summary>
    [DataContract]
    [Serializable]
    public class CrossSectionComponentEdges
    {
        [DataMember]
        public int Component { get; set; }

        [DataMember]
        public string SizeLabel { get; set; }
    }
}
