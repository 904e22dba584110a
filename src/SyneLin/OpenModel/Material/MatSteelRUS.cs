using System;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Material
{
    [DataContract]
    [Serializable]
    public class MatSteelRUS : MatSteel
    {
        /// <summary>Partial safety factor of the material.</summary>
        [DataMember]
        public double Gamma { get; set; }

        /// <summary>Minimum yield and ultimate strengths.</summary>
        [DataMember]
        public double Fy_Min { get; set; }

        [DataMember]
        public double Fu_Min { get; set; }
    }
}
