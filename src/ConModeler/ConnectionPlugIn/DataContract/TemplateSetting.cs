/*
 * Default settings for a connection template, sent by data contract: integer IDs for the bolt
 * assembly, cleat, concrete and stiffening-member cross-sections, plus two flags.
 */
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn.DataContract
{
    [DataContract]
    public class TemplateSetting
    {
        [DataMember]
        public int DefaultBoltAssemblyID { get; set; }
        [DataMember]
        public int DefaultCleatCrossSectionID { get; set; }
        [DataMember]
        public int DefaultConcreteMaterialID { get; set; }
        /// <summary>
        /// Materials here are held as name strings, unlike the integer IDs above.
        /// </summary>
        [DataMember]
        public string PlateMaterial { get; set; }
        [DataMember]
        public string WeldMaterial { get; set; }
        [DataMember]
        public int DefaultStiffMemberCrossSectionID { get; set; }
        [DataMember]
        public bool UseMatFromOrigin { get; set; }
        [DataMember]
        public bool AddParamToModel { get; set; }
    }
}
