using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.CrossSection
{
    /// <summary>Base of the cross-sections of the open model.</summary>
    [DataContract]
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(CrossSectionParameter))]
    [System.Xml.Serialization.XmlInclude(typeof(CrossSectionComponent))]
    [System.Xml.Serialization.XmlInclude(typeof(CrossSectionGeneralColdFormed))]
    public abstract class CrossSection : OpenElementId
    {
        [DataMember]
        public string Name { get; set; }

        /// <summary>Rotation of the cross-section about the member axis.</summary>
        [DataMember]
        public double CrossSectionRotation { get; set; }
    }
}
