/*
 * Holds two strength reduction factors for anchors, one for tension and one for shear, each set on
 * its own.
 */
using PrideZa.SharedSettings.Attributes;

namespace PrideZa.DetailSharedSettings.UI.Codes.Sections.ACI {
	[AddPrefix("ACI")]
	public class Chapter17ACI {

		public double StrengthReductionFactorForAnchorsInTension { get; set; }

		public double StrengthReductionFactorForAnchorsInShear { get; set; }

	}
}
