using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.CheckResult
{
    /// <summary>The governing result of one kind of check.</summary>
    [DataContract]
    [Serializable]
    public class ConcreteCheckResultOverallItem
    {
        [DataMember]
        public CheckResultType ResultType { get; set; }

        [DataMember]
        public double CheckValue { get; set; }

        [DataMember]
        public CheckResult Result { get; set; }
    }
}
