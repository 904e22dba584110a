using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.CheckResult
{
    [DataContract]
    [Serializable]
    public class ConcreteULSCheckResultTorsionEc2 : ConcreteULSCheckResultTorsion
    {
        [DataMember]
        public double Ted { get; set; }

        [DataMember]
        public double Trdc { get; set; }

        [DataMember]
        public double Trdmax { get; set; }

        [DataMember]
        public double Trds { get; set; }

        [DataMember]
        public double Trd { get; set; }
    }
}
