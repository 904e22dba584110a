/*
 * Holds a process handle and id, plus a thread handle, id and start pointer, and a reserved
 * pointer. The handles are raw IntPtr values that this struct never closes.
 */
using System;
using System.Diagnostics;

internal struct ProcessInfo
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public IntPtr Handle;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int ProcessId;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public IntPtr ThreadHandle;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public IntPtr ThreadStart;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int ThreadId;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public IntPtr Reserved;
}
