/*
 * Holds a pw owner, integer width, height, flags and mode, and two raw native pointers, Surface
 * and Device. As IntPtr values, the pointers are neither tracked by the garbage collector nor
 * released by this struct.
 */
using System;
using System.Diagnostics;

internal struct NativeContext
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public pw Owner;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Width;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Height;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public IntPtr Surface;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Flags;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public IntPtr Device;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Mode;
}
