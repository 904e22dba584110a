using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Result
{
    [DataContract]
    [Serializable]
    public class ResultOnMember
    {
        public ResultOnMember()
        {
        }

        public ResultOnMember(Member member, ResultType resultType)
        {
            Member = member;
            ResultType = resultType;
        }

        [DataMember]
        public Member Member { get; set; }

        [DataMember]
        public ResultType ResultType { get; set; }

        [DataMember]
        public List<ResultOnSection> Results { get; set; } = new List<ResultOnSection>();
    }
}
