using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Result
{
    [DataContract]
    [Serializable]
    public class Member
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public MemberType MemberType { get; set; }

        public MemberType GetMemberType() => MemberType;
    }
}
