/*
 * Holds four aoh slots, First through Fourth; a default value leaves each slot at its type's
 * default.
 */
using System.Diagnostics;

internal struct ResourceViews
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aoh First;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aoh Second;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aoh Third;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aoh Fourth;
}
