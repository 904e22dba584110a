/*
 * Holds width, height and depth, short flags and mode, sample count and quality, and level count,
 * stride, offset and count as one value. The two short fields sit together between int fields, so
 * they fill one four-byte slot, and the nine ints plus two shorts take 40 bytes with default
 * sequential layout.
 */
using System.Diagnostics;

internal struct DeviceDescription
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Width;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Height;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Depth;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public short Flags;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public short Mode;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Samples;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Quality;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Levels;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Stride;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Offset;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Count;
}
