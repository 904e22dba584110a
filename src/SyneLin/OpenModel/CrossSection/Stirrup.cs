using System;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;

namespace SyneLin.OpenModel.CrossSection
{
    /// <summary>A stirrup of a reinforced cross-section along the given polyline.</summary>
    [DataContract]
    [Serializable]
    public class Stirrup
    {
        [DataMember]
        public ReferenceElement M_MaterialId { get; set; }

        [DataMember]
        public PolyLine2D M_Polyline { get; set; }

        [DataMember]
        public double Diameter { get; set; }

        [DataMember]
        public double DiameterOfMandrel { get; set; }
    }
}
