/*
 * Pairs a raw native pointer with an ii value named Kind.
 */
using System;
using System.Diagnostics;

internal struct NativeHandle
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public IntPtr Pointer;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public ii Kind;
}
