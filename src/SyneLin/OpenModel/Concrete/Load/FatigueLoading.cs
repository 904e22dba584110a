using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.Load
{
    /// <summary>The two loadings of a fatigue check.</summary>
    [DataContract]
    [Serializable]
    public class FatigueLoading
    {
        [DataMember]
        public LoadingULS MaxLoading { get; set; }

        [DataMember]
        public LoadingULS MinLoading { get; set; }
    }
}
