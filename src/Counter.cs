/*
 * Wraps one int value; StateUnion places it at byte offset 4.
 */
using System.Diagnostics;

internal struct Counter
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Value;
}
