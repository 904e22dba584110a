using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.CheckResult
{
    /// <summary>The check results at one extreme of a section.</summary>
    [DataContract]
    [Serializable]
    public class ConcreteCheckResults
    {
        [DataMember]
        public ConcreteCheckResultOverall Overall { get; set; }

        [DataMember]
        public List<ConcreteCheckResult> CheckResults { get; set; } = new List<ConcreteCheckResult>();
    }
}
