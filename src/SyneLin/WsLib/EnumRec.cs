using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
    /// <summary>One value of an enum parameter with its localized description.</summary>
    [DataContract]
    public class EnumRec<T>
    {
        public EnumRec()
        {
        }

        public EnumRec(T value, string description)
        {
            Value = value;
            Description = description;
        }

        [DataMember]
        public T Value { get; set; }

        [DataMember]
        public string Description { get; set; }

        public override string ToString() => Description;
    }
}
