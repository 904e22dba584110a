using System.Runtime.Serialization;

namespace SyneLin.MprlModel.DataContract
{
    /// <summary>An extra named property of a library (MPRL) item: its description, value and the value's type name.</summary>
    [DataContract]
    public class PropertyDescriptor
    {
        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public object Value { get; set; }

        [DataMember]
        public string ValueType { get; set; }
    }
}
