/*
 * Holds the single AlphaM value, which is zero until assigned.
 */
using PrideZa.SharedSettings.Attributes;

namespace PrideZa.DetailSharedSettings.UI.Codes.Sections.EN.EN_1992_4_2018 {
	[AddPrefix("EN")]
	public class Chapter6EN {
		#region Properties

		public double AlphaM { get; set; }

		#endregion
	}
}
