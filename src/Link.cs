/*
 * Pairs an abl target with an aoh owner.
 */
using System.Diagnostics;

internal struct Link
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public abl Target;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aoh Owner;
}
