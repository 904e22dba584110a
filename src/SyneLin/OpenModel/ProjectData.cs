using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel
{
    /// <summary>Data of the project the model belongs to.</summary>
    [DataContract]
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(ProjectDataEc))]
    public class ProjectData : OpenElementId
    {
        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Author { get; set; }

        [DataMember]
        public DateTime DateTime { get; set; }
    }
}
