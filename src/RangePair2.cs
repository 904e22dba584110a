/*
 * Holds Start and End values, both of type aoh.
 */
using System.Diagnostics;

internal struct RangePair2
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aoh Start;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aoh End;
}
