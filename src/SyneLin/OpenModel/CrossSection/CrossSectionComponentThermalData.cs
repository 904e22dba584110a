using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.CrossSection
{
    /// <summary>Thermal data of one component of a cross-section.</summary>
    [DataContract]
    [Serializable]
    public class CrossSectionComponentThermalData
    {
        [DataMember]
        public int ComponentId { get; set; }

        [DataMember]
        public int State { get; set; }

        [DataMember]
        public ThermalConductivityLimit Limit { get; set; }
    }
}
