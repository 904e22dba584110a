using CI;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ConModeler.DataProviderService;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Bolt check - Information
	/// </summary>
	[DataContract()]
    public class BoltCheckResDataInfo : BaseCheckResData
    {
        /// <summary>
        /// Get or set Bolt Preload tension resistance per bolt result
        /// </summary>
        [DataMember()]
        public double BoltTensionResistance { get; set; }

        /// <summary>
        /// Get or set Bolt Compression resistance
        /// </summary>
        [DataMember()]
        public double CompressionResistance { get; set; }

        /// <summary>
        /// Get or set Bolt Moment load resistance
        /// </summary>
        [DataMember()]
        public double MomentResistance { get; set; }
        
        /// <summary>
        /// Get or set Bolt Preload punching shear resistance per bolt result
        /// </summary>
        [DataMember()]
        public double BoltPunchingResistance { get; set; }
        
        /// <summary>
        /// Get or set Bolt Preload shear resistance per bolt result
        /// </summary>
        [DataMember()]
        public double BoltShearResistance { get; set; }
        
        /// <summary>
        /// Get or set Bolt shear resistance per bolt result (anchors)
        /// </summary>
        [DataMember()]
        public double BoltShearResistanceAnchor { get; set; }

        /// <summary>
        /// Get or set Bolt shear resistance per bolt result
        /// </summary>
        [DataMember()]
        public double BoltShearResistanceTension { get; set; }

        /// <summary>
        /// Get or set Bolt bearing resistance per bolt result
        /// </summary>
        [System.Obsolete]
        public double BoltBearingResistance { get; set; }

        /// <summary>
        /// Get or set Anchor Stiffness
        /// </summary>
        [DataMember()]
        public double AnchorStiffness { get; set; }

        /// <summary>
        /// Slip resistance coefficient
        /// </summary>
        [DataMember()]
        public double SlipResistanceCoeff { get; set; }

        /// <summary>
        /// Get or set Stand-off gap
        /// </summary>
        [DataMember()]
        public double StandOffGap { get; set; }

        /// <summary>
        /// Preloaded forces to bolts
        /// </summary>
        [DataMember()]
        public double BoltPreloadedForce { get; set; }

        /// <summary>
        /// Fills the existing to instance in place instead of returning a new one, so other
        /// references to it see the copied values.
        /// </summary>
        public static void Copy(BoltCheckResDataInfo from, BoltCheckResDataInfo to)
        {
            to.CopyPropertiesFrom(from);
        }
        /// <summary>
        /// Compares only tension, punching and shear resistance, each through IsEqual with
        /// tolerance argument 1, and ignores all other members. This is an overload, not an
        /// override of object.Equals, so dictionaries and LINQ do not use it. compare must not be
        /// null.
        /// </summary>
        public bool Equals(BoltCheckResDataInfo compare)
        {
            if (BoltTensionResistance.IsEqual(compare.BoltTensionResistance, 1d) &&
                BoltPunchingResistance.IsEqual(compare.BoltPunchingResistance, 1d) &&
                BoltShearResistance.IsEqual(compare.BoltShearResistance, 1d))
                
               
                return true;

            return false;
        }
        /// <summary>
        /// Same as Equals but checks SlipResistanceCoeff in place of BoltShearResistance, for
        /// preloaded bolts. compare must not be null.
        /// </summary>
        public bool EqualsPreloadedBolt(BoltCheckResDataInfo compare)
        {
            if (BoltTensionResistance.IsEqual(compare.BoltTensionResistance, 1d) &&
                BoltPunchingResistance.IsEqual(compare.BoltPunchingResistance, 1d) &&
                SlipResistanceCoeff.IsEqual(compare.SlipResistanceCoeff, 1d))


                return true;

            return false;
        }
        
    }
}
