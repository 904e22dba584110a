using System;
using System.Runtime.Serialization;
using SyneLin.Common;
using SyneLin.WsLib;

namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// Material of a project, pointing at its entry in the material library (MPRL).
    /// </summary>
    [Serializable]
    [DataContract(IsReference = false)]
    [WsDataRecord]
    public class MaterialData : WsLibData
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public MaterialMprlData IdMprl { get; set; }

        /// <summary>
        /// Name of the material: the name of its library entry.
        /// </summary>
        public string ReadName()
        {
            return IdMprl?.Name;
        }
    }
}
