using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
    /// <summary>Outcome of validating the data of a library item.</summary>
    [DataContract]
    public class ValidateResult
    {
        /// <summary>True when the data is valid.</summary>
        [DataMember]
        public bool IsValid { get; set; }

        /// <summary>Why the data is not valid.</summary>
        [DataMember]
        public string Message { get; set; }

        /// <summary>The validated data, set when it is valid.</summary>
        [DataMember]
        public LibItemData Data { get; set; }
    }
}
