/*
 * A serializable pair of a predefined check combination and its display name. Copy writes the
 * fields into an existing instance in place.
 */
using System.Linq;

namespace DRDModeler.Data
{
	[System.Runtime.Serialization.DataContract]
	public class OneDefinedTypeCheckCombination
    {
        /// <summary>
        /// There is no parameterless constructor, so code that builds an instance must supply both
        /// values.
        /// </summary>
        public OneDefinedTypeCheckCombination(PredefinedCheckCombination combination, string combinationName)
        {
            Combination = combination;
            CombinationName = combinationName;
        }

		[System.Runtime.Serialization.DataMember]
		public PredefinedCheckCombination Combination { get; set; }

		[System.Runtime.Serialization.DataMember]
		public string CombinationName { get; set;  }

        public static void Copy(OneDefinedTypeCheckCombination from, OneDefinedTypeCheckCombination to)
        {
            to.Combination = from.Combination;
            to.CombinationName = from.CombinationName;
        }
    }
}
