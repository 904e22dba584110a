using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    /// <summary>Exposure classes of an EC2 concrete member.</summary>
    [DataContract]
    [Serializable]
    public class ExposureClassesDataEc2
    {
        [DataMember]
        public bool NoCorrosionCheck { get; set; }

        [DataMember]
        public bool CarbonationCheck { get; set; }

        [DataMember]
        public ExposureClassEc2 Carbonation { get; set; }

        [DataMember]
        public bool ChloridesCheck { get; set; }

        [DataMember]
        public ExposureClassEc2 Chlorides { get; set; }

        [DataMember]
        public bool ChloridesFromSeaCheck { get; set; }

        [DataMember]
        public ExposureClassEc2 ChloridesFromSea { get; set; }

        [DataMember]
        public bool FreezeAttackCheck { get; set; }

        [DataMember]
        public ExposureClassEc2 FreezeAttack { get; set; }

        [DataMember]
        public bool ChemicalAttackCheck { get; set; }

        [DataMember]
        public ExposureClassEc2 ChemicalAttack { get; set; }
    }
}
