/*
 * Holds the exact property names that catalog profile parameters are compared against, with
 * ordinal string equality, when cross-sections are built from dimensions.
 */
namespace PrideZa.TeklaCBFEM2020
{
	internal static class Messages
	{
		public static readonly string PROFPARAM_THICKNESS = "Thickness";
		public static readonly string PROFPARAM_WIDTH1 = "Width1";
		public static readonly string PROFPARAM_WIDTH3 = "Width3";
		public static readonly string PROFPARAM_HEIGHT = "Height";
		public static readonly string PROFPARAM_WIDTH = "Width";
		public static readonly string PROFPARAM_WIDTH2 = "Width2";
	}
}
