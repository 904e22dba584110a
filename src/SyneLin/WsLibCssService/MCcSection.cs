/*
 * Holds profile data taken from MPRL: CssMprlData carries form code, table id, name, dimensions
 * and characteristics, and CssAddData carries a tapering flag. Equality compares only names when
 * ProfGeom is null, and otherwise compares form code and dimensions. Clone copies the list and the
 * array so they are not shared. GetCssType folds the pipe-separated form code into one CssType
 * value.
 */
using SyneLin.WsLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.MprlModel;

namespace SyneLin.WsLibCssService
{
    [DataContract]
    public partial class CssAddData
    {
        public CssAddData() { }

        [DataMember]
        public bool CanTapered { get; set; }
    }

    /// <summary>
    /// materiál profilu, data z MPRL o profilu
    /// </summary>
    [DataContract]
    public sealed class CssMprlData : IEquatable<object>, IEmpty, ICloneable
    {
        public CssMprlData()
        {
        }

        [DataMember]
        public string FormCode { get; set; }

        [DataMember]
        public Guid TableId { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// upresnení rozměru, třeba včetně stojiny - může být i prázdné
        /// </summary>
        [DataMember]
        public List<double> ProfGeom { get; set; }

        /// <summary>
        /// charakteristky průřezu
        /// </summary>
        [DataMember]
        public double[] Characteristics { get; set; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// porovnava se název, kód formy a rozmery
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {

            if (obj == null)
                return false;
            // Reference check, since no == operator is defined here.
            if (this == obj)
                return true;
            if (!(obj is CssMprlData other))
                return false;

            // Without dimensions only the names are compared, and the other side's form code and
            // dimensions are ignored.
            if (ProfGeom == null)
            {
                return Name == other.Name;
            }
            if (other.ProfGeom == null)
            {
                return false;
            }
            // Names are not compared past this point: records with dimensions match when form
            // code, count and each value agree exactly, e.g. [200, 100] and [200, 100] match
            // whatever Name holds.
            if (FormCode != other.FormCode)
            {
                return false;
            }
            if (ProfGeom.Count != other.ProfGeom.Count)
            {
                return false;
            }

            for (int i = 0; i < ProfGeom.Count; ++i)
            {
                if (ProfGeom[i] != other.ProfGeom[i])
                    return false;
            }

            return true;
        }

        public bool IsEmpty()
        {
            return string.IsNullOrEmpty(Name);
        }

        /// <summary>
        /// Clears only Name, and the other properties stay as they were.
        /// </summary>
        public void SetEmpty()
        {
            Name = "";
        }

        public object Clone()
        {
            // The list and array from MemberwiseClone would be shared with the original, so they
            // are copied below when present; a null stays null in the clone.
            var cln = MemberwiseClone() as CssMprlData;
            // implementační detail: ProfGeom i Characteristics mohou být null
            if (ProfGeom != null)
            {
                cln.ProfGeom = ProfGeom.ToList();
            }
            if (Characteristics != null)
            {
                cln.Characteristics = (double[])Characteristics.Clone();
            }
            return cln;
        }

        public override int GetHashCode() => HashCode.Combine(FormCode, TableId, Name, ProfGeom, Characteristics);
    }


    /// <summary>
    /// extension methods for CssMprlData
    /// </summary>
    public static class CssMprlDataExtension
    {
        /// <summary>
        /// Converts a CssType in its enum varaiant from the Mprl string inside CssMprlData.
        /// </summary>
        /// <param name="cssMprlData"></param>
        /// <returns></returns>
        public static CssType GetCssType(this CssMprlData cssMprlData)
        {
            // FormCode must not be null, or Split throws.
            var codes = cssMprlData.FormCode.Split('|');
            CssType result = default(CssType);
            foreach (var code in codes)
            {
                // Pieces that do not parse are skipped and parsed ones are OR-ed together; if none
                // parse, the result is default(CssType).
                if (Enum.TryParse(code, out CssType cssType))
                {
                    result |= cssType;
                }
            }
            return result;
        }
    }
}
