/*
 * Anchor check options; None is listed first, so it is zero and the default value.
 */
namespace PrideZa.DetailSharedSettings.UI.Codes
{
	public enum AnchorCheckCodeAUS
	{
		None,
		AS_4100_5_1,

		AS_4100_5_11,

		AS_4100_6_3_3,

		AS_4100_9_2_2_2,

		AS_5216_6_2_2,

		AS_5216_7_2_2_2,

		AS_5216_7_2_2_3,

		AS_5216_8_1_1,
	}
}
