/*
 * Integer width and height pair, hidden from debugger field views.
 */
using System.Diagnostics;

internal struct Extent
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Width;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Height;
}
