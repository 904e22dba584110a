using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.CrossSection
{
    /// <summary>Creep coefficient data of the components of a cross-section.</summary>
    [DataContract]
    [Serializable]
    public class CrossSectionCreepCoefficientAttribute : OpenElementId
    {
        [DataMember]
        public List<CrossSectionCreepCoefficientData> ComponentCcData { get; set; } = new List<CrossSectionCreepCoefficientData>();
    }
}
