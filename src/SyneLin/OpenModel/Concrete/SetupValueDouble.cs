using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    [DataContract]
    [Serializable]
    public class SetupValueDouble : SetupValue
    {
        [DataMember]
        public double Value { get; set; }
    }
}
