using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace SyneLin.OpenModel
{
    /// <summary>A reference to an element of the open model: its type name and id, and the element once resolved.</summary>
    [DataContract]
    [Serializable]
    public class ReferenceElement
    {
        public ReferenceElement()
        {
        }

        public ReferenceElement(OpenElementId element)
        {
            Element = element;
        }

        private OpenElementId element;
        private int id;
        private string typeName;

        /// <summary>Id of the referenced element.</summary>
        [DataMember]
        public int Id
        {
            get { return element != null ? element.Id : id; }
            set { id = value; }
        }

        /// <summary>Type name of the referenced element.</summary>
        [DataMember]
        public string TypeName
        {
            get { return element != null ? element.GetType().Name : typeName; }
            set { typeName = value; }
        }

        /// <summary>The referenced element, when it is known.</summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public OpenElementId Element
        {
            get { return element; }
            set
            {
                element = value;
                if (value != null)
                {
                    id = value.Id;
                    typeName = value.GetType().Name;
                }
            }
        }

        /// <summary>Type name of the referenced element.</summary>
        public string GetObjectType() => TypeName;
    }
}
