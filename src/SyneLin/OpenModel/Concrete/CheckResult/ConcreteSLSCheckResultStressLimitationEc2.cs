using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.CheckResult
{
    [DataContract]
    [Serializable]
    public class ConcreteSLSCheckResultStressLimitationEc2 : ConcreteSLSCheckResultStressLimitation
    {
        [DataMember]
        public TypeSLSLimitStressCheck TypeCheck { get; set; }

        [DataMember]
        public double Stress { get; set; }

        [DataMember]
        public double LimitStress { get; set; }
    }
}
