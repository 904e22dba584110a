using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.Load
{
    [DataContract]
    [Serializable]
    public class TendonTimeStressLoading
    {
        [DataMember]
        public double Time { get; set; }

        [DataMember]
        public double Stress { get; set; }
    }
}
