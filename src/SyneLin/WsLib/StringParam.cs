using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
    /// <summary>
    /// A text parameter of a library item, stored serialized in a data record (the name a section was
    /// given by the user is kept this way under id -1).
    /// </summary>
    [Serializable]
    [DataContract]
    public class StringParam
    {
        public static StringParam New() => new StringParam();

        [DataMember]
        public string Value { get; set; }

        public string Text { get => Value; set => Value = value; }

        public void Set(string value) => Value = value;

        public void Update(string value) => Value = value;
    }
}
