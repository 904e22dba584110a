using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Result
{
    [DataContract]
    [Serializable]
    public class ResultOfLoadingItem
    {
        [DataMember]
        public double Coefficient { get; set; }
    }
}
