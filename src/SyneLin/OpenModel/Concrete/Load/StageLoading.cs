using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.Load
{
    /// <summary>Permanent internal forces from a time on.</summary>
    [DataContract]
    [Serializable]
    public class StageLoading
    {
        [DataMember]
        public double Time { get; set; }

        [DataMember]
        public ResultOfInternalForces PermanentForces { get; set; }
    }
}
