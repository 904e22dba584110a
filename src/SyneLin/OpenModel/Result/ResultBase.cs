using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Result
{
    [DataContract]
    [Serializable]
    public abstract class ResultBase
    {
        [DataMember]
        public ResultOfLoading Loading { get; set; }
    }
}
