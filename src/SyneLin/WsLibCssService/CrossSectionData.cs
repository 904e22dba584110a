using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.Common;
using SyneLin.WsLib;

namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// Cross-section of a project: the library item it was made by and its values.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = false)]
    [WsDataRecord]
    public class CrossSectionData : WsLibData
    {
        [DataMember]
        public int Id { get; set; }

        /// <summary>Id of the library item type the section was made by.</summary>
        [DataMember]
        public Guid LibraryId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public MaterialType CssType { get; set; }

        public LibItemData ReadData() => LibData;

        public void WriteData(LibItemData data) => LibData = data;

        /// <summary>Full name of the section: the name of its values, else its own name.</summary>
        public string ReadFullName() => string.IsNullOrEmpty(LibData?.Name) ? Name : LibData.Name;

        public string ReadLibDataShortName() => LibData?.ShortName;

        /// <summary>
        /// The materials the section's values hold (each stored as a <see cref="MaterialMprlData"/>
        /// value), in the order of their value ids; none when the section has no values.
        /// </summary>
        public IEnumerable<MaterialMprlData> GetMaterials()
        {
            if (LibData?.Data == null)
            {
                return Enumerable.Empty<MaterialMprlData>();
            }

            return LibData.Data.Values
                .Where(rec => rec.Type == nameof(MaterialMprlData))
                .OrderBy(rec => rec.Id)
                .Select(rec => LibData.ReadObject<MaterialMprlData>(rec.Id))
                .ToList();
        }

        /// <summary>Deep clone: the library data is cloned too.</summary>
        public new CrossSectionData Clone() => new CrossSectionData
        {
            TypeId = TypeId,
            LibData = LibData?.Clone(),
            Id = Id,
            LibraryId = LibraryId,
            Name = Name,
            CssType = CssType,
        };
    }
}
