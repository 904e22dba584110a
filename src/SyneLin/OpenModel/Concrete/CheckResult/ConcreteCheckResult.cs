using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.CheckResult
{
    /// <summary>One kind of check over the combinations; the governing combination first.</summary>
    [DataContract]
    [Serializable]
    public class ConcreteCheckResult
    {
        [DataMember]
        public CheckResultType ResultType { get; set; }

        [DataMember]
        public List<ConcreteCheckResultBase> CheckResults { get; set; } = new List<ConcreteCheckResultBase>();
    }
}
