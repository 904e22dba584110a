using System;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;

namespace SyneLin.OpenModel.CrossSection
{
    /// <summary>A duct for tendons in a reinforced cross-section.</summary>
    [DataContract]
    [Serializable]
    public class TendonDuct
    {
        [DataMember]
        public MaterialDuct Type { get; set; }

        [DataMember]
        public Point2D Position { get; set; }

        [DataMember]
        public double Diameter { get; set; }

        [DataMember]
        public double Area { get; set; }
    }
}
