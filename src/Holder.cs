/*
 * Wraps a single aoh value; it has the same shape as Wrapper.
 */
using System.Diagnostics;

internal struct Holder
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aoh Value;
}
