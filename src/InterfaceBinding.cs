/*
 * Holds an interface GUID, a raw native pointer and an integer index; the IntPtr is not tracked by
 * the garbage collector.
 */
using System;
using System.Diagnostics;

internal struct InterfaceBinding
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public Guid Iid;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public IntPtr Pointer;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Index;
}
