/*
 * Holds four doubles, a reduction factor for cut threads, AlphaV1, AlphaV2 and K2, each zero until
 * assigned.
 */
using PrideZa.SharedSettings.Attributes;

namespace PrideZa.DetailSharedSettings.UI.Codes.Sections.EN.EN_1993_1_8_2005 {
	[AddPrefix("EN")]
	public class Chapter3EN {
		#region Properties

        public double ReductionFactorForCutThreads { get; set; }

        public double AlphaV1 { get; set; }

        public double AlphaV2 { get; set; }

        public double K2 { get; set; }

		#endregion Properties
	}
}
