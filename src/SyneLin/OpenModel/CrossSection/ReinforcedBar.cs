using System;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;

namespace SyneLin.OpenModel.CrossSection
{
    /// <summary>A single bar of a reinforced cross-section.</summary>
    [DataContract]
    [Serializable]
    public class ReinforcedBar
    {
        [DataMember]
        public ReferenceElement M_MaterialId { get; set; }

        [DataMember]
        public double Diameter { get; set; }

        [DataMember]
        public Point2D Position { get; set; }
    }
}
