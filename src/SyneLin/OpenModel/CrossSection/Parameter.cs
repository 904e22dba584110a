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
    public abstract class Parameter
    {
        [DataMember]
        public string Name { get; set; }
    }
}
