/*
 * Integer width, height and depth for a three-dimensional size, hidden from debugger field views.
 */
using System.Diagnostics;

internal struct Dimensions3
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Width;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Height;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Depth;
}
