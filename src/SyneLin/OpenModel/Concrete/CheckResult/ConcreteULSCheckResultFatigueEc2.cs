using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.CheckResult
{
    [DataContract]
    [Serializable]
    public class ConcreteULSCheckResultFatigueEc2 : ConcreteULSCheckResultFatigue
    {
        [DataMember]
        public FatigueMethod DecissionMethod { get; set; }

        [DataMember]
        public ResultOfInternalForces InternalForceMax { get; set; }

        [DataMember]
        public ResultOfInternalForces InternalForceMin { get; set; }
    }
}
