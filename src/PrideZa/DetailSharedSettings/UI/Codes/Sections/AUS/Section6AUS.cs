/*
 * Stores two bool flags, each beside a double user value; a new instance has both flags false and
 * both values zero.
 */
using PrideZa.SharedSettings.Attributes;

namespace PrideZa.DetailSharedSettings.UI.Codes.Sections.AUS {
	[AddPrefix("AUS")]
	public class Section6AUS {

		public bool PhiMsByCode { get; set; }

		public double PhiMsUserValue { get; set; }

		public bool PhiMsShearFailureByCode { get; set; }

		public double PhiMsShearFailureUserValue { get; set; }
	}
}
