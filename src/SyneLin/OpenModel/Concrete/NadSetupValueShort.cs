using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    [DataContract]
    [Serializable]
    public class NadSetupValueShort : NadSetupValue
    {
        [DataMember]
        public short Value { get; set; }
    }
}
