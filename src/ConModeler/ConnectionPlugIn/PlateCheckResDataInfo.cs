/*
 * Holds the material strengths and factors for one plate check. Its value-based Equals decides
 * when two such records match. The comparison uses only the name, three strengths and one factor,
 * so records that differ in the other fields still count as equal.
 */
using System.Runtime.Serialization;
using CI;
using ConModeler.DataProviderService;

namespace ConModeler.ConnectionPlugIn
{
    [DataContract]
    public class PlateCheckResDataInfo : BaseCheckResData
    {
        [DataMember]
        public double MaterialFy { get; set; }
        [DataMember]
        public double MaterialFy_Phi { get; set; }
        [DataMember]
        public double MaterialFy_Omega { get; set; }
        [DataMember]
        public double MaterialFyDesign { get; set; }
        [DataMember]
        public double MaterialFu { get; set; }
        [DataMember]
        public double LimitPlasticStrain { get; set; }
        [DataMember]
        public double Gammaov { get; set; }
        [DataMember]
        public double Gammash { get; set; }
        [DataMember]
        public double Cf { get; set; }
        [DataMember]
        public double ResSafetyFactor { get; set; }
        [DataMember]
        public double MaterialFyFEM { get; set; }
        [DataMember]
        public double MaterialFyReducedByGammaM_RUS { get; set; }
        [DataMember]
        public string OriginName { get; set; }
        public static void Copy(PlateCheckResDataInfo from, PlateCheckResDataInfo to)
        {
            to.CopyPropertiesFrom(from);
        }
        /// <summary>
        /// This is an overload, not an override of object.Equals, so collections and object.Equals
        /// calls do not use it. If compare or this.OriginName is null, it throws a
        /// NullReferenceException.
        /// </summary>
        public bool Equals(PlateCheckResDataInfo compare)
        {
            // MaterialFy, MaterialFyDesign and MaterialFu are compared with tolerance 1, and
            // Gammash with 1e-10. Two NaN values of Gammash match through the explicit IsNaN
            // check, because NaN never compares equal. Phi, Omega, Gammaov, Cf and the other
            // fields are ignored.
            if (Extension.IsEqual(MaterialFy, compare.MaterialFy, 1d) && Extension.IsEqual(MaterialFyDesign, compare.MaterialFyDesign, 1d) && (OriginName.Equals(compare.OriginName) && Extension.IsEqual(MaterialFu, compare.MaterialFu, 1d)) && ((double.IsNaN(Gammash) && double.IsNaN(compare.Gammash)) || Extension.IsEqual(Gammash, compare.Gammash, 1e-10)))
            {
                return true;
            }
            return false;
        }
    }
}
