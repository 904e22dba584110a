/*
 * Declares two int flags; setting both gives the value 3.
 */
namespace Singletons
{
	[global::System.Flags]
	internal enum FlagSetB
	{
		Option01 = 1,
		Option02 = 2
	}
}
