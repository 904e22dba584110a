/*
 * Holds one shear partial factor, a double that stays zero until assigned.
 */
using PrideZa.SharedSettings.Attributes;

namespace PrideZa.DetailSharedSettings.UI.Codes.Sections.EN.EN_1994_1_1_2004 {
	[AddPrefix("EN")]
	public class Chapter2EN {
		#region Propertes
		public double ShearPartialFactor { get; set; }

		#endregion
	}
}
