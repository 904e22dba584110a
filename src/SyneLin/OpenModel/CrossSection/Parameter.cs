using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.CrossSection
{
    /// <summary>A named parameter of a cross-section.</summary>
    [DataContract]
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(ParameterDouble))]
    [System.Xml.Serialization.XmlInclude(typeof(ParameterReferenceElement))]
    [System.Xml.Serialization.XmlInclude(typeof(ParameterString))]
    public abstract class Parameter
    {
        [DataMember]
        public string Name { get; set; }

        /// <summary>Numeric key of the parameter, for the callers that identify parameters by number.</summary>
        [DataMember]
        public int Id { get; set; }

        // the key and name under the other names callers use
        [System.Xml.Serialization.XmlIgnore]
        public int ParameterId { get => Id; set => Id = value; }

        [System.Xml.Serialization.XmlIgnore]
        public string Alias { get => Name; set => Name = value; }

        public void SetKey(long key) => Id = checked((int)key);
    }
}
