using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    /// <summary>One value of a concrete setup, identified by its setup value id.</summary>
    [DataContract]
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(SetupValueDouble))]
    [System.Xml.Serialization.XmlInclude(typeof(SetupValueBool))]
    [System.Xml.Serialization.XmlInclude(typeof(SetupValueFloat))]
    [System.Xml.Serialization.XmlInclude(typeof(SetupValueInt))]
    [System.Xml.Serialization.XmlInclude(typeof(SetupValueLong))]
    [System.Xml.Serialization.XmlInclude(typeof(SetupValueShort))]
    public abstract class SetupValue
    {
        [DataMember]
        public int Id { get; set; }
    }
}
