/*
 * Integer X and Y coordinate pair, hidden from debugger field views.
 */
using System.Diagnostics;

internal struct Point2i
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int X;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Y;
}
