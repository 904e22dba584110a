using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    [DataContract]
    [Serializable]
    public class SetupValueBool : SetupValue
    {
        [DataMember]
        public bool Value { get; set; }
    }
}
