/*
 * Describes one element by int size and offset, with a short format and slot that together fill
 * one four-byte span.
 */
using System.Diagnostics;

internal struct ElementLayout
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Size;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public short Format;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public short Slot;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Offset;
}
