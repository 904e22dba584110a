using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    /// <summary>One value of the national annex of a concrete setup.</summary>
    [DataContract]
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(NadSetupValueDouble))]
    [System.Xml.Serialization.XmlInclude(typeof(NadSetupValueBool))]
    [System.Xml.Serialization.XmlInclude(typeof(NadSetupValueFloat))]
    [System.Xml.Serialization.XmlInclude(typeof(NadSetupValueInt))]
    [System.Xml.Serialization.XmlInclude(typeof(NadSetupValueLong))]
    [System.Xml.Serialization.XmlInclude(typeof(NadSetupValueShort))]
    public abstract class NadSetupValue
    {
        [DataMember]
        public int Id { get; set; }
    }
}
