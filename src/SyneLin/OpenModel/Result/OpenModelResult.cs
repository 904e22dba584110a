using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Result
{
    [DataContract]
    [Serializable]
    public class OpenModelResult
    {
        [DataMember]
        public List<ResultOnMembers> ResultOnMembers { get; set; } = new List<ResultOnMembers>();
    }
}
