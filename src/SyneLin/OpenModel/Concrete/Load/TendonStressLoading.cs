using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.Load
{
    [DataContract]
    [Serializable]
    public class TendonStressLoading : TendonLoading
    {
        [DataMember]
        public List<TendonTimeStressLoading> Stresses { get; set; } = new List<TendonTimeStressLoading>();
    }
}
