/*
 * Rectangle stored as four integer edges, left, top, right and bottom, unlike Region, which stores
 * a position plus width and height.
 */
using System.Diagnostics;

internal struct IntRect
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Left;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Top;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Right;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Bottom;
}
