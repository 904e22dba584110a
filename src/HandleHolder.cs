/*
 * Wraps a single aoh value in a field named Handle.
 */
using System.Diagnostics;

internal struct HandleHolder
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aoh Handle;
}
