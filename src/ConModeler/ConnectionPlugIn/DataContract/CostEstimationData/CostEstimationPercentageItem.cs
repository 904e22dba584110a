/*
 * A cost line with a name, an absolute cost and a percentage, marked for both [Serializable]-based
 * and data-contract serialization.
 */
using System;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn.DataContract.CostEstimationData
{
    [Serializable]
    [DataContract]
    public class CostEstimationPercentageItem
    {
        [DataMember]
        public int UniqueId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public double Cost { get; set; }

        [DataMember]
        public double Percentage { get; set; }
    }
}
