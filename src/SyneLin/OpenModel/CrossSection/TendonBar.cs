using System;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;

namespace SyneLin.OpenModel.CrossSection
{
    /// <summary>A tendon of a reinforced cross-section, in a duct or without one.</summary>
    [DataContract]
    [Serializable]
    public class TendonBar
    {
        [DataMember]
        public ReferenceElement M_MaterialDuctId { get; set; }

        [DataMember]
        public TendonDuct TendonDuct { get; set; }

        [DataMember]
        public Point2D Position { get; set; }

        [DataMember]
        public double Diameter { get; set; }
    }
}
