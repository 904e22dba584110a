using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;

namespace SyneLin.OpenModel.CrossSection
{
    /// <summary>Creep coefficient data of a component of a cross-section, for the states it lists.</summary>
    [DataContract]
    [Serializable]
    public class CrossSectionCreepCoefficientData
    {
        [DataMember]
        public List<int> StateType { get; set; } = new List<int>();

        [DataMember]
        public InputValueType RhExternalType { get; set; }

        [DataMember]
        public InputValueType EmodulesValueType { get; set; }

        [DataMember]
        public Polygon2D StateHatch { get; set; }

        [DataMember]
        public double StateData { get; set; }

        [DataMember]
        public double RhExternalData { get; set; }
    }
}
