using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>The materials a connection template uses.</summary>
    [DataContract]
    public class MaterialsInTemplate
    {
        [DataMember]
        public List<BoltAssemblyInTemplate> BoltAssemblies { get; set; }

        [DataMember]
        public List<ConcreteMaterialInTemplate> ConcreteMaterials { get; set; }

        [DataMember]
        public List<ElectrodeInTemplate> Electrodes { get; set; }

        [DataMember]
        public List<PlateMaterialInTemplate> PlateMaterials { get; set; }

        [DataMember]
        public List<TimberMaterialInTemplate> TimberMaterials { get; set; }
    }
}
