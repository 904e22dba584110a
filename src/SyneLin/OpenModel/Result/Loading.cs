using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Result
{
    [DataContract]
    [Serializable]
    public class Loading
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public LoadingType LoadingType { get; set; }

        public LoadingType GetLoadingType() => LoadingType;
    }
}
