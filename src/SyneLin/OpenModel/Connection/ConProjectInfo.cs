using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.Connection
{
    [DataContract]
    [Serializable]
    public class ConProjectInfo
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Author { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public string ProjectNumber { get; set; }

        [DataMember]
        public string DesignCode { get; set; }

        [DataMember]
        public List<ConnectionInfo> Connections { get; set; } = new List<ConnectionInfo>();
    }
}
