using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.CheckResult
{
    [DataContract]
    [Serializable]
    public abstract class ConcreteULSCheckResultDiagramCapacity : ConcreteCheckResultBase
    {
        [DataMember]
        public ResultOfInternalForces Fu1 { get; set; }

        [DataMember]
        public ResultOfInternalForces Fu2 { get; set; }

        [DataMember]
        public ResultOfInternalForces Fu { get; set; }

        [DataMember]
        public IntDiagCheckMethod CheckMethod { get; set; }
    }
}
