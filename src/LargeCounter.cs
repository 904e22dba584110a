/*
 * Four 64-bit counters, Count0 through Count3, which take 32 bytes with default sequential layout.
 */
using System.Diagnostics;

internal struct LargeCounter
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public long Count0;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public long Count1;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public long Count2;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public long Count3;
}
