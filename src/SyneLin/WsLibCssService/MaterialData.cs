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

        public void WriteData(LibItemData data) => LibData = data;

        /// <summary>Deep clone: the library data and the library entry are copied too (callers cast Clone() to MaterialData).</summary>
        public new MaterialData Clone() => new MaterialData
        {
            TypeId = TypeId,
            LibData = LibData?.Clone(),
            Id = Id,
            IdMprl = IdMprl == null ? null : new MaterialMprlData
            {
                Id = IdMprl.Id,
                Name = IdMprl.Name,
                TableId = IdMprl.TableId,
                MaterialType = IdMprl.MaterialType,
                CountryCode = IdMprl.CountryCode,
                UserEdit = IdMprl.UserEdit,
            },
        };
    }
}
