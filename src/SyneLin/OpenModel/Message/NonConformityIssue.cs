using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Message
{
    [DataContract]
    [Serializable]
    public class NonConformityIssue
    {
        [DataMember]
        public Guid Guid { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public NonConformitySeverity Severity { get; set; }
    }
}
