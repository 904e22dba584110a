using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    /// <summary>A place of a staged check section, at a time.</summary>
    [DataContract]
    [Serializable]
    public class StagedCheckSectionExtreme : CheckSectionExtreme
    {
        [DataMember]
        public double Time { get; set; }
    }
}
