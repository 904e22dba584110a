using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    [DataContract]
    [Serializable]
    public class NadSetupValueFloat : NadSetupValue
    {
        [DataMember]
        public float Value { get; set; }
    }
}
