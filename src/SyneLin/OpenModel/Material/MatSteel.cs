using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Material
{
    [DataContract]
    [Serializable]
    public abstract class MatSteel : Material
    {
        /// <summary>Yield strength.</summary>
        [DataMember]
        public double fy { get; set; }

        /// <summary>Ultimate strength.</summary>
        [DataMember]
        public double fu { get; set; }

        /// <summary>Yield strength for thickness over 40 mm.</summary>
        [DataMember]
        public double fy40 { get; set; }

        /// <summary>Ultimate strength for thickness over 40 mm.</summary>
        [DataMember]
        public double fu40 { get; set; }

        [DataMember]
        public double Density { get; set; }

        [DataMember]
        public SteelDiagramType DiagramType { get; set; }

        // the strengths under the other names callers use
        [System.Xml.Serialization.XmlIgnore]
        public double Fy { get => fy; set => fy = value; }

        [System.Xml.Serialization.XmlIgnore]
        public double Fu { get => fu; set => fu = value; }

        [System.Xml.Serialization.XmlIgnore]
        public double Fy40 { get => fy40; set => fy40 = value; }

        [System.Xml.Serialization.XmlIgnore]
        public double Fu40 { get => fu40; set => fu40 = value; }
    }
}
