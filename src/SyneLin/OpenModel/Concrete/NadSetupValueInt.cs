using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    [DataContract]
    [Serializable]
    public class NadSetupValueInt : NadSetupValue
    {
        [DataMember]
        public int Value { get; set; }
    }
}
