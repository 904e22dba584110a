using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    [DataContract]
    [Serializable]
    public class NadSetupValueBool : NadSetupValue
    {
        [DataMember]
        public bool Value { get; set; }
    }
}
