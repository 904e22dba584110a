using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.Load
{
    /// <summary>Internal forces of a section in a serviceability limit state combination.</summary>
    [DataContract]
    [Serializable]
    public class LoadingSLS
    {
        [DataMember]
        public ResultOfInternalForces InternalForces { get; set; }

        [DataMember]
        public ResultOfInternalForces InternalForcesVariable { get; set; }

        [DataMember]
        public ResultOfInternalForces InternalForcesImperfection { get; set; }
    }
}
