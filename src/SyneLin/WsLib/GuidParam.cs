using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
    /// <summary>An id parameter sent over the pipe to a library service.</summary>
    [Serializable]
    [DataContract]
    public class GuidParam
    {
        [DataMember]
        public Guid Value { get; set; }
    }
}
