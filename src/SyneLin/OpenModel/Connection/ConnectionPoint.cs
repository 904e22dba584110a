using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.Connection
{
    /// <summary>A connection point of the model: its node and the members connected there.</summary>
    [DataContract]
    [Serializable]
    public class ConnectionPoint : OpenElementId
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public ReferenceElement Node { get; set; }

        /// <summary>The node (the same value as Node).</summary>
        [System.Xml.Serialization.XmlIgnore]
        [IgnoreDataMember]
        public ReferenceElement Point
        {
            get { return Node; }
            set { Node = value; }
        }

        [DataMember]
        public List<ConnectedMember> ConnectedMembers { get; set; } = new List<ConnectedMember>();
    }
}
