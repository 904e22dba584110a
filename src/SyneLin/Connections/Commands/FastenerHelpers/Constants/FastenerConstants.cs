/*
 * Default values, both 999, for center-point distance and numeric fields.
 */
namespace SyneLin.Connections.Commands.FastenerHelpers.Constants
{
	public static class FastenerConstants
	{
		public const double CenterPointDistanceDefaultValue = 999d;
		public const int NumberDefaultValue = 999;
	}
}
