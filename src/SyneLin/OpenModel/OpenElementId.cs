using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace SyneLin.OpenModel
{
    /// <summary>An object of the open model that other objects reference by its id.</summary>
    [DataContract]
    [Serializable]
    public abstract class OpenElementId : OpenObject
    {
        /// <summary>Id of the element, unique among the elements of its type.</summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>Guid of the element, for the callers that identify elements by guid.</summary>
        [DataMember]
        public Guid Guid { get; set; }

        /// <summary>The id under the other name callers use.</summary>
        [XmlIgnore]
        public int ID { get => Id; set => Id = value; }

        /// <summary>The element as the int key callers register it under: its id.</summary>
        public int ToInt() => Id;
    }
}
