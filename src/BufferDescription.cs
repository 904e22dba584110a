/*
 * Holds an int size, an aoh resource, an int offset, and short count and level values; every field
 * is hidden from debugger views.
 */
using System.Diagnostics;

internal struct BufferDescription
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Size;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aoh Resource;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Offset;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public short Count;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public short Level;
}
