/*
 * Integer left, top, width and height with float minimum and maximum depth: six four-byte fields
 * totalling 24 bytes.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

/// <summary>
/// Sequential layout with Pack = 4 keeps declared order with no padding, so the fields must not be
/// reordered.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
internal struct ViewportData
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Left;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Top;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Width;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Height;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public float MinDepth;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public float MaxDepth;
}
