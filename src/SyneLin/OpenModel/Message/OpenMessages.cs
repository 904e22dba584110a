using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Message
{
    /// <summary>A list of messages.</summary>
    [DataContract]
    [Serializable]
    public class OpenMessages
    {
        [DataMember]
        public List<OpenMessage> Messages { get; set; } = new List<OpenMessage>();

        public void Add(OpenMessage message)
        {
            Messages.Add(message);
        }
    }
}
