using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Result
{
    [DataContract]
    [Serializable]
    public class ResultOfLoading : Loading
    {
        [DataMember]
        public List<ResultOfLoadingItem> Items { get; set; } = new List<ResultOfLoadingItem>();
    }
}
