/*
 * Declares unsigned bit flags that are combined with bitwise OR, one bit per option.
 */
namespace Singletons
{
	[global::System.Flags]
	internal enum FlagSetA : uint
	{
		Option01 = 1U,
		Option02 = 2U,
		Option03 = 4U,
		/// <summary>
		/// Bit value 8 has no member, so this jumps to 16.
		/// </summary>
		Option04 = 16U,
		Option05 = 32U,
		Option06 = 64U,
		Option07 = 128U,
		Option08 = 256U,
		Option09 = 512U,
		Option10 = 1024U,
		Option11 = 2048U,
		Option12 = 4096U,
		Option13 = 8192U
	}
}
