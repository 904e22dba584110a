/*
 * Wraps a single aoh value; it has the same shape as Holder.
 */
using System.Diagnostics;

internal struct Wrapper
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aoh Value;
}
