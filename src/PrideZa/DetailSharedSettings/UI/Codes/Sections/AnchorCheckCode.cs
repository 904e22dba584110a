/*
 * Anchor check code choices; EN_1992_4 is zero, so it, not None, is the default.
 */
namespace PrideZa.DetailSharedSettings.UI.Codes.Sections
{
	public enum AnchorCheckCode
	{
		EN_1992_4,
		EN_1993_1_8,
		EN_1994_1_1,
		EN_1993_1_1,
		EN_1992_1_1,

		/// <summary>
		/// Fixed at 99, so members added above it take 5, 6 and so on without shifting it.
		/// </summary>
		None = 99,
	}
}
