/*
 * Holds rb position, scale and offset fields, followed by float red, green, blue and alpha
 * components.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

/// <summary>
/// Sequential layout keeps the fields in declared order, and Pack = 4 caps alignment at four bytes,
/// so reordering fields changes the binary layout.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
internal struct SpriteTransform
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public rb Position;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public rb Scale;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public rb Offset;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public float Red;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public float Green;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public float Blue;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public float Alpha;
}
