/*
 * Overlays fields on shared storage: Primary sits at offset 0, while Secondary and Tertiary both
 * start at offset 4. Writing either of those two overwrites the bytes the other reads.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit)]
internal struct StateUnion
{
	[FieldOffset(0)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public bjy Primary;

	[FieldOffset(4)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public Counter Secondary;

	[FieldOffset(4)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public ads Tertiary;
}
