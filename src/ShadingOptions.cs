/*
 * Holds integer flags and count with a chy format and aky layout, the same two types that
 * ContextState uses.
 */
using System.Diagnostics;

internal struct ShadingOptions
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Flags;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Count;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public chy Format;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aky Layout;
}
