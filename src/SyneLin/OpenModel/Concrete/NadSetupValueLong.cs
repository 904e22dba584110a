using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    [DataContract]
    [Serializable]
    public class NadSetupValueLong : NadSetupValue
    {
        [DataMember]
        public long Value { get; set; }
    }
}
