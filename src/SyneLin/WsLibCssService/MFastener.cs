/*
 * Describes fasteners and their material grades as read from MPRL. FastenerMprlData is copied
 * property by property through Copy, which Clone reuses on a new instance. Its equality and
 * emptiness are reachable only through the IEquatable and IEmpty interfaces, and
 * FastenerMaterialGrade just pairs a name with an id.
 */
using SyneLin.WsLib;
using SyneLin.MprlModel;
using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// Datová struktura k přenosu dat o spojovacích prostředcích v MPRL
    /// </summary>
    [Serializable]
    [DataContract(IsReference = false)]
    public class FastenerMprlData : IEquatable<FastenerMprlData>, IEmpty
    {

        public FastenerMprlData()
        {

        }

        /// <summary>
        /// kód z číselníku MPRL 
        /// </summary>
        [DataMember]
        public Guid TableId { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Typ spojovacího prostředku
        /// </summary>
        [DataMember]
        public FastenerType Type { get; set; }

        [DataMember]
        public CodeType CountryCode { get; set; }

        [DataMember]
        public bool UserEdit { get; set; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Copies all five properties into an existing instance; neither argument may be null, or
        /// this throws.
        /// </summary>
        public static void Copy(FastenerMprlData from, FastenerMprlData to)
        {
            to.TableId = from.TableId;
            to.Name = from.Name;
            to.Type = from.Type;
            to.CountryCode = from.CountryCode;
            to.UserEdit = from.UserEdit;
        }

        public FastenerMprlData Clone()
        {
            FastenerMprlData other = new FastenerMprlData();
            Copy(this, other);
            return other;
        }
        #region IEquatable

        /// <summary>
        /// Matches on Name, UserEdit, Type and CountryCode; TableId is not compared, so two entries
        /// differing only in TableId are equal. Calling Equals on the class itself, without the
        /// interface, uses object's reference equality.
        /// </summary>
        bool IEquatable<FastenerMprlData>.Equals(FastenerMprlData other)
        {

            if (other != null && Name == other.Name)
            {
                if (UserEdit == other.UserEdit)
                {
                    if (Type == other.Type)
                    {
                        return CountryCode == other.CountryCode;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Only an exact empty string counts, so a null Name is not empty here.
        /// </summary>
        bool IEmpty.IsEmpty()
        {
            return Name == "";
        }

        void IEmpty.SetEmpty()
        {
            Name = "";
        }
        #endregion
    }



    /// <summary>
    /// jakost šroubů
    /// </summary>
    [DataContract(IsReference = false)]
    public class FastenerMaterialGrade
    {

        public FastenerMaterialGrade()
        {

        }

        /// <summary>
        /// jakost šroubu, obsah z MPRL
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public Guid Id { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
