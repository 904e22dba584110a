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
    }
}
