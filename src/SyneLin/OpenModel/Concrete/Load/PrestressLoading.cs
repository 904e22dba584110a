using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.Load
{
    /// <summary>Primary and secondary prestress forces from a time on.</summary>
    [DataContract]
    [Serializable]
    public class PrestressLoading
    {
        [DataMember]
        public double Time { get; set; }

        [DataMember]
        public ResultOfInternalForces PrimaryForces { get; set; }

        [DataMember]
        public ResultOfInternalForces SecondaryForces { get; set; }
    }
}
