using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Message
{
    /// <summary>A message about an object of the open model: its number, the object, the property and the value.</summary>
    [DataContract]
    [Serializable]
    public class OpenMessage
    {
        public OpenMessage()
        {
        }

        public OpenMessage(MessageNumber number, OpenObject openObject, string propertyName, string value)
        {
            Id = number;
            OpenObjName = openObject?.GetType().Name;
            PropertyName = propertyName;
            Value = value;
        }

        public OpenMessage(MessageNumber number, OpenObject openObject, string propertyName, string value, object item)
            : this(number, openObject, propertyName, value)
        {
            Item = item;
        }

        [DataMember]
        public MessageNumber Id { get; set; }

        /// <summary>Type name of the object the message is about.</summary>
        [DataMember]
        public string OpenObjName { get; set; }

        [DataMember]
        public string PropertyName { get; set; }

        [DataMember]
        public string Value { get; set; }

        /// <summary>The item the message refers to, if any.</summary>
        [System.Xml.Serialization.XmlIgnore]
        [IgnoreDataMember]
        public object Item { get; set; }

        /// <summary>The message of this number about a child element of an object of the open model.</summary>
        public static OpenMessage CreateChildElementMessage(MessageNumber number, OpenObject openObject, string propertyName, string value)
        {
            return new OpenMessage(number, openObject, propertyName, value);
        }
    }
}
