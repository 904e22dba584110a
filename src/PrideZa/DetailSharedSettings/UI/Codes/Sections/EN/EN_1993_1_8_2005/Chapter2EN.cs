/*
 * Holds the single GammaM2 value for this section, zero until assigned.
 */
using PrideZa.SharedSettings.Attributes;

namespace PrideZa.DetailSharedSettings.UI.Codes.Sections.EN.EN_1993_1_8_2005 {
	[AddPrefix("EN")]
	public class Chapter2EN {
		#region Properties

        public double GammaM2 { get; set; }

		#endregion Properties
	}
}
