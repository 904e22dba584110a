using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Result
{
    [DataContract]
    [Serializable]
    public class ResultOnSection
    {
        [DataMember]
        public double Position { get; set; }

        [DataMember]
        public AbsoluteRelative AbsoluteRelative { get; set; }

        [DataMember]
        public List<ResultBase> Results { get; set; } = new List<ResultBase>();
    }
}
