using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.Load
{
    /// <summary>Internal forces of a section in an ultimate limit state combination.</summary>
    [DataContract]
    [Serializable]
    public class LoadingULS
    {
        [DataMember]
        public ResultOfInternalForces InternalForces { get; set; }

        [DataMember]
        public ResultOfInternalForces InternalForcesVariable { get; set; }

        [DataMember]
        public ResultOfInternalForces InternalForcesBegin { get; set; }

        [DataMember]
        public ResultOfInternalForces InternalForcesEnd { get; set; }

        [DataMember]
        public ResultOfInternalForces InternalForces2ndOrder { get; set; }

        [DataMember]
        public ResultOfInternalForces InternalForcesImperfection { get; set; }
    }
}
