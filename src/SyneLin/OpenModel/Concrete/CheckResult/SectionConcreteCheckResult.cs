using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.CheckResult
{
    /// <summary>The check results of a section, one entry an extreme.</summary>
    [DataContract]
    [Serializable]
    public class SectionConcreteCheckResult
    {
        [DataMember]
        public int SectionId { get; set; }

        [DataMember]
        public List<ConcreteCheckResults> ExtremeResults { get; set; } = new List<ConcreteCheckResults>();
    }
}
