/*
 * Pairs an InterfaceBinding target with an integer slot number.
 */
using System.Diagnostics;

internal struct ElementBinding
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public InterfaceBinding Target;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Slot;
}
