/*
 * Stores an AlphaBByCode flag beside AlphaBUserValue; a new instance has false and zero.
 */
using PrideZa.SharedSettings.Attributes;

namespace PrideZa.DetailSharedSettings.UI.Codes.Sections.EN.EN_1993_1_8_2005 {
	[AddPrefix("EN")]
	public class Chapter6EN {
		#region Properties
		public bool AlphaBByCode { get; set; }

		public double AlphaBUserValue { get; set; }

		#endregion
	}
}
