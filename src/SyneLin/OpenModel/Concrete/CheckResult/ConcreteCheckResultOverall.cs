using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.CheckResult
{
    [DataContract]
    [Serializable]
    public class ConcreteCheckResultOverall
    {
        [DataMember]
        public List<ConcreteCheckResultOverallItem> Checks { get; set; } = new List<ConcreteCheckResultOverallItem>();
    }
}
