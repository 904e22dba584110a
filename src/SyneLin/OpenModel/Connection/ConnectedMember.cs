using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.Connection
{
    /// <summary>A member connected in a connection point.</summary>
    [DataContract]
    [Serializable]
    public class ConnectedMember : OpenElementId
    {
        [DataMember]
        public ReferenceElement MemberId { get; set; }

        [DataMember]
        public bool IsContinuous { get; set; }

        [DataMember]
        public string ConnectedMemberName { get; set; }

        // the member under the other names callers use
        [System.Xml.Serialization.XmlIgnore]
        public ReferenceElement ObjectId { get => MemberId; set => MemberId = value; }

        [System.Xml.Serialization.XmlIgnore]
        public ReferenceElement ConnectedMemberGeometry { get => MemberId; set => MemberId = value; }
    }
}
