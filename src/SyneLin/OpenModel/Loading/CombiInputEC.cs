using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Loading
{
    /// <summary>A combination of load cases and combinations by the Eurocode; the enumerations are kept as their values.</summary>
    [DataContract]
    [Serializable]
    public class CombiInputEC : OpenElementId
    {
        [DataMember]
        public bool IsEmptyCombo { get; set; }

        [DataMember]
        public int ECUsageType { get; set; }

        [DataMember]
        public string EvaluationCase { get; set; }

        [DataMember]
        public int TypeOfCombi { get; set; }

        [DataMember]
        public bool AutoName { get; set; }

        [DataMember]
        public int TypeCalculation { get; set; }

        [DataMember]
        public List<CombiItem> CombiItems { get; set; } = new List<CombiItem>();
    }
}
