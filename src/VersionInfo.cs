/*
 * Holds byte major and minor numbers, then int revision and build; with sequential layout the two
 * bytes are padded to four, for 12 bytes in all.
 */
using System.Diagnostics;

internal struct VersionInfo
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public byte Major;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public byte Minor;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Revision;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Build;
}
