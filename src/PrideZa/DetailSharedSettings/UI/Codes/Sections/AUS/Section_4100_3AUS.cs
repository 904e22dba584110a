/*
 * Stores four double factors, Phiat, Phiac, Phiab and Phiav, plus an AnchorCheckCodeAUS choice.
 */
using PrideZa.SharedSettings.Attributes;

namespace PrideZa.DetailSharedSettings.UI.Codes.Sections.AUS {
	[AddPrefix("AUS")]
	public class Section_4100_3AUS {
		public double Phiat { get; set; }

		public double Phiac { get; set; }

		public double Phiab { get; set; }

		public double Phiav { get; set; }

		/// <summary>
		/// Defaults to AnchorCheckCodeAUS.None, because None is that enum's zero member.
		/// </summary>
		public AnchorCheckCodeAUS TensileResistanceAnchorsWithStandOff { get; set; }
	}
}
