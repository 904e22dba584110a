using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.CrossSection
{
    /// <summary>A cross-section outline with its bars, stirrups, tendons and ducts.</summary>
    [DataContract]
    [Serializable]
    public class ReinforcedCrossSection : OpenElementId
    {
        [DataMember]
        public ReferenceElement M_ReinforcedContourId { get; set; }

        [DataMember]
        public List<ReinforcedBar> Bars { get; set; } = new List<ReinforcedBar>();

        [DataMember]
        public List<Stirrup> Stirrups { get; set; } = new List<Stirrup>();

        [DataMember]
        public List<TendonBar> TendonBars { get; set; } = new List<TendonBar>();

        [DataMember]
        public List<TendonDuct> TendonDucts { get; set; } = new List<TendonDuct>();
    }
}
