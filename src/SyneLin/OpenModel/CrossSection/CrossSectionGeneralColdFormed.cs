using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;

namespace SyneLin.OpenModel.CrossSection
{
    /// <summary>A general cold-formed cross-section: the centre line, its thickness and the angle of the section.</summary>
    [DataContract]
    [Serializable]
    public class CrossSectionGeneralColdFormed : CrossSection
    {
        [DataMember]
        public ReferenceElement Material { get; set; }

        [DataMember]
        public PolyLine2D Outline { get; set; }

        [DataMember]
        public double Thickness { get; set; }

        [DataMember]
        public double Alpha { get; set; }

        /// <summary>The material under the other name callers use.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public ReferenceElement MaterialName { get => Material; set => Material = value; }
    }
}
