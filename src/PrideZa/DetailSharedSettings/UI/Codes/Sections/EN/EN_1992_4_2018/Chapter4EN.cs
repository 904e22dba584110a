/*
 * Stores two bool flags, GammaMsByCode and GammaMsShearFailureByCode, each beside a double user
 * value; all start false or zero.
 */
using PrideZa.SharedSettings.Attributes;

namespace PrideZa.DetailSharedSettings.UI.Codes.Sections.EN.EN_1992_4_2018 {
	[AddPrefix("EN")]
	public class Chapter4EN {
		#region Properties

		public bool GammaMsByCode { get; set; }

		public double GammaMsUserValue { get; set; }

		public bool GammaMsShearFailureByCode { get; set; }

		public double GammaMsShearFailureUserValue { get; set; }

		#endregion
	}
}
