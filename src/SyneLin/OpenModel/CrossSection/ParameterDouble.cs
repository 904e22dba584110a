using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.CrossSection
{
    [DataContract]
    [Serializable]
    public class ParameterDouble : Parameter
    {
        [DataMember]
        public double Value { get; set; }

        public void SetValue(double value) => Value = value;
    }
}
