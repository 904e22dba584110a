using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Result
{
    [DataContract]
    [Serializable]
    public class ResultOnMembers
    {
        [DataMember]
        public List<ResultOnMember> Members { get; set; } = new List<ResultOnMember>();
    }
}
