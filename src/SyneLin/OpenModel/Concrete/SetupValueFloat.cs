using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    [DataContract]
    [Serializable]
    public class SetupValueFloat : SetupValue
    {
        [DataMember]
        public float Value { get; set; }
    }
}
