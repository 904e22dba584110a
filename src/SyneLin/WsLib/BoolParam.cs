using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
    /// <summary>A flag parameter sent over the pipe to a library service.</summary>
    [Serializable]
    [DataContract]
    public class BoolParam
    {
        [DataMember]
        public bool Value { get; set; }
    }
}
