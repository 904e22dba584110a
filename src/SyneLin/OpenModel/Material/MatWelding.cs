using System;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Material
{
    /// <summary>A welding (filler metal) material.</summary>
    [DataContract]
    [Serializable]
    public abstract class MatWelding : Material
    {
        /// <summary>Whether the material is taken from the library as it is; otherwise its values below apply.</summary>
        [DataMember]
        public bool LoadFromLibrary { get; set; }

        /// <summary>Yield strength used for the welds.</summary>
        [DataMember]
        public double Fy_used { get; set; }
    }
}
