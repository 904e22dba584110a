using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.Load
{
    [DataContract]
    [Serializable]
    public class TendonLossesLoading : TendonLoading
    {
        [DataMember]
        public double Time { get; set; }
    }
}
