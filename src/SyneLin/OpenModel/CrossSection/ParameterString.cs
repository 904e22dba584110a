using System;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.CrossSection
{
    [DataContract]
    [Serializable]
    public class ParameterString : Parameter
    {
        [DataMember]
        public string Value { get; set; }

        public void SetValue(string value) => Value = value;
    }
}
