using System;
using System.Runtime.Serialization;
using CI.DataModel;
using SyneLin.Common;
using SyneLin.WsLib;


namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// Data sestavy šroubů
    /// </summary>
    [Serializable]
    [DataContract(IsReference = false)]
    [WsDataRecord]
    public class BoltAssemblyData : WsLibData
    {
        public BoltAssemblyData()
            : base()
        {

        }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public FastenerMprlData MprlId { get; set; }

        [DataMember]
        public LibraryItemFlags Flags { get; set; }

        #region Copy
        /// <summary>
        /// Kopíruje obsah sestavy šroubů do jiné existující sestavy
        /// </summary>
        /// <param name="from">Odkud</param>
        /// <param name="to">Kam</param>
        public static void Copy(BoltAssemblyData from, BoltAssemblyData to)
        {
            // Base fields are copied first, then MprlId is cloned so the target does not share it
            // with the source.
            WsLibData.Copy(from, to);

            if (from.MprlId != null)
                to.MprlId = (FastenerMprlData)from.MprlId.Clone();
            else
                to.MprlId = null;
            to.Id = from.Id;
            to.Flags = from.Flags;
            
        }
        #endregion

        /// <summary>
        /// název sestavy šroubů, pokud je Name nulové nebo prázdné, pak se používá název šroubu z MPRL
        /// </summary>
        /// <returns></returns>
        public string GetName()
        {
            // When LibData is null, MprlId must not be null, or this throws.
            if (LibData == null)
                return MprlId.Name;

            // The record at key -1 of LibData is read as a StringParam; if its value is
            // empty or equals the library name, the library name is used.
            var s = new DataWrapper<StringParam>(LibData.Data[-1]);
            if (string.IsNullOrEmpty(s.Value.Value) || s.Value.Value == MprlId.Name)
            {
                return MprlId.Name;
            }
            else
            {
                return s.Value.Value;
            }
        }

        public override string ToString()
        {
            // Unavailable assemblies get the translated "bolts_unavailable" note in parentheses,
            // with "???" standing in for an empty name.
            return (0 != (Flags & LibraryItemFlags.Unavailable) ?
                ((string.IsNullOrEmpty(GetName()) ? "???" : GetName()) + " (" + Translator.SafeGetValue("bolts_unavailable") + ")") : GetName());
        }

        /// <summary>
        /// Returns a separate instance whose MprlId is cloned rather than shared.
        /// </summary>
        public object Clone()
        {
            var clone = new BoltAssemblyData();
            Copy(this, clone);
            return clone;
        }
    }
}
