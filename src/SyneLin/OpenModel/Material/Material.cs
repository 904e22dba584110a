using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Material
{
    /// <summary>Base of the materials of the open model.</summary>
    [DataContract]
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(MatSteelEc2))]
    [System.Xml.Serialization.XmlInclude(typeof(MatConcreteEc2))]
    [System.Xml.Serialization.XmlInclude(typeof(MatReinforcementEc2))]
    [System.Xml.Serialization.XmlInclude(typeof(MatSteelAISC))]
    [System.Xml.Serialization.XmlInclude(typeof(MatSteelAUS))]
    [System.Xml.Serialization.XmlInclude(typeof(MatSteelCHN))]
    [System.Xml.Serialization.XmlInclude(typeof(MatSteelCISC))]
    [System.Xml.Serialization.XmlInclude(typeof(MatSteelHKG))]
    [System.Xml.Serialization.XmlInclude(typeof(MatSteelIND))]
    [System.Xml.Serialization.XmlInclude(typeof(MatSteelRUS))]
    [System.Xml.Serialization.XmlInclude(typeof(MatConcreteACI))]
    [System.Xml.Serialization.XmlInclude(typeof(MatConcreteAISC))]
    [System.Xml.Serialization.XmlInclude(typeof(MatConcreteAUS))]
    [System.Xml.Serialization.XmlInclude(typeof(MatConcreteCHN))]
    [System.Xml.Serialization.XmlInclude(typeof(MatConcreteCISC))]
    [System.Xml.Serialization.XmlInclude(typeof(MatConcreteCSA))]
    [System.Xml.Serialization.XmlInclude(typeof(MatConcreteHKG))]
    [System.Xml.Serialization.XmlInclude(typeof(MatConcreteIND))]
    [System.Xml.Serialization.XmlInclude(typeof(MatConcreteRUS))]
    [System.Xml.Serialization.XmlInclude(typeof(MatConcreteSIA))]
    [System.Xml.Serialization.XmlInclude(typeof(MatReinforcementACI))]
    [System.Xml.Serialization.XmlInclude(typeof(MatWeldingEc2))]
    [System.Xml.Serialization.XmlInclude(typeof(MatWeldingAISC))]
    [System.Xml.Serialization.XmlInclude(typeof(MatWeldingAUS))]
    [System.Xml.Serialization.XmlInclude(typeof(MatWeldingCHN))]
    [System.Xml.Serialization.XmlInclude(typeof(MatWeldingCISC))]
    [System.Xml.Serialization.XmlInclude(typeof(MatWeldingHKG))]
    [System.Xml.Serialization.XmlInclude(typeof(MatWeldingIS))]
    [System.Xml.Serialization.XmlInclude(typeof(MatWeldingRUS))]
    public abstract class Material : OpenElementId
    {
        [DataMember]
        public string Name { get; set; }

        /// <summary>Modulus of elasticity.</summary>
        [DataMember]
        public double E { get; set; }

        /// <summary>Shear modulus.</summary>
        [DataMember]
        public double G { get; set; }

        /// <summary>Poisson's ratio.</summary>
        [DataMember]
        public double Poisson { get; set; }

        /// <summary>Mass per unit volume.</summary>
        [DataMember]
        public double UnitMass { get; set; }

        [DataMember]
        public bool IsDefaultMaterial { get; set; }

        [DataMember]
        public bool IsFromLib { get; set; }

        /// <summary>True when the material takes a plastic diagram.</summary>
        [DataMember]
        public bool Plastic { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
