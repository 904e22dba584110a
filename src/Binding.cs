/*
 * Pairs a source reference of type cla with an integer index.
 */
using System.Diagnostics;

internal struct Binding
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public cla Source;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Index;
}
