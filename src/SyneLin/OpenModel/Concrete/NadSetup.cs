using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    /// <summary>The values of the national annex of a concrete setup.</summary>
    [DataContract]
    [Serializable]
    public class NadSetup
    {
        [DataMember]
        public List<NadSetupValue> SetupValues { get; set; } = new List<NadSetupValue>();
    }
}
