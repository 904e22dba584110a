/*
 * Gathers an integer width and height, a chy format, an aoh owner, an aky layout, a bpg mode,
 * integer flags, and sb, ahb, vu and aqd fields into one mutable value. As a struct it is copied
 * on assignment, so changing a copy leaves the original unchanged.
 */
using System.Diagnostics;

internal struct ContextState
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Width;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Height;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public chy Format;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aoh Owner;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aky Layout;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public bpg Mode;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Flags;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public sb Sampler;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public ahb Buffer;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public vu View;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aqd Query;
}
