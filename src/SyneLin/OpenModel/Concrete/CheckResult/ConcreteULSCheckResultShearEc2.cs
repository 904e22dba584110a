using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.CheckResult
{
    [DataContract]
    [Serializable]
    public class ConcreteULSCheckResultShearEc2 : ConcreteULSCheckResultShear
    {
        [DataMember]
        public double Ved { get; set; }

        [DataMember]
        public double Vrdc { get; set; }

        [DataMember]
        public double Vrdr { get; set; }

        [DataMember]
        public double Vrdmax { get; set; }

        [DataMember]
        public double Vrds { get; set; }

        [DataMember]
        public double Vrd { get; set; }
    }
}
