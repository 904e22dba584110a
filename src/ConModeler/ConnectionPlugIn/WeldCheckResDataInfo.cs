/*
 * Holds the weld resistance values and weld options used in one weld check. The object is
 * serialized as a data contract, and static Copy moves all values from one instance onto another.
 */
using System.Runtime.Serialization;
using ConModeler.DataProviderService;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.ConnectionPlugIn
{
    [DataContract]
    public class WeldCheckResDataInfo : BaseCheckResData
    {
        [DataMember]
        public string ItemName { get; set; }

        [DataMember]
        public double EquivalentStressResistance { get; set; }

        [DataMember]
        public double SigmaPerpendicularResistance { get; set; }

        [DataMember]
        public double BetaW { get; set; }

        [DataMember]
        public double WeldStrength { get; set; }

        [DataMember]
        public bool ENelectrode { get; set; }

        [DataMember]
        public bool FlatPosition { get; set; }

        /// <summary>
        /// WeldingTypeSNIP comes from the referenced ConnectionBasicTypes library. It is serialized
        /// as a data member together with the plain booleans above it.
        /// </summary>
        [DataMember]
        public WeldingTypeSNIP WeldingType { get; set; }

        /// <summary>
        /// The parameter order is source then target. The target's values are overwritten.
        /// </summary>
        public static void Copy(WeldCheckResDataInfo from, WeldCheckResDataInfo to)
        {
            to.CopyPropertiesFrom(from);
        }
    }
}
