using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.CrossSection
{
    /// <summary>Thermal data of the components of a cross-section.</summary>
    [DataContract]
    [Serializable]
    public class CrossSectionThermalAttribute : OpenElementId
    {
        [DataMember]
        public List<CrossSectionComponentThermalData> ComponentTemData { get; set; } = new List<CrossSectionComponentThermalData>();
    }
}
