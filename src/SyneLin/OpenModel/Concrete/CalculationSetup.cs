using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    /// <summary>Which checks run for a concrete member.</summary>
    [DataContract]
    [Serializable]
    public class CalculationSetup
    {
        [DataMember]
        public bool UlsResponse { get; set; }

        [DataMember]
        public bool UlsDiagram { get; set; }

        [DataMember]
        public bool UlsShear { get; set; }

        [DataMember]
        public bool UlsTorsion { get; set; }

        [DataMember]
        public bool UlsInteraction { get; set; }

        [DataMember]
        public bool SlsCrack { get; set; }

        [DataMember]
        public bool SlsStressLimitation { get; set; }

        [DataMember]
        public bool Detailing { get; set; }

        [DataMember]
        public bool MNKappaDiagram { get; set; }

        [DataMember]
        public bool Fatigue { get; set; }

        [DataMember]
        public bool CrossSectionCharacteristics { get; set; }

        [DataMember]
        public bool SlsDeflections { get; set; }

        [DataMember]
        public bool SlsStiffnesses { get; set; }
    }
}
