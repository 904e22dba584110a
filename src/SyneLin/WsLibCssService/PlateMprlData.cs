/*
 * Carries plate data from MPRL: table id, name and thickness.
 */
using System;
using System.Runtime.Serialization;
using SyneLin.WsLib;

namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// Plate data z MPRL
    /// </summary>
    [DataContract]
    public class PlateMprlData : IEquatable<object>, IEmpty
    {
        public PlateMprlData()
        {
        }

        [DataMember]
        public Guid TableId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public double Thickness { get; set; }


        #region IEquatable<object> Members
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Reachable only through IEquatable&lt;object&gt;, this compares Name alone and ignores
        /// TableId and Thickness, so two plates with the same name but different thickness match.
        /// </summary>
        bool IEquatable<object>.Equals(object other)
        {
            return other is PlateMprlData plate && Name == plate.Name;
        }

        bool IEmpty.IsEmpty()
        {
            // A null Name is not treated as empty.
            return Name == "";
        }

        void IEmpty.SetEmpty()
        {
            Name = "";
        }
        #endregion
    }
}
